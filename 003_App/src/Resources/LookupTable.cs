/*
 * Turns slices of one shared UTF-8 byte array into strings on demand, and keeps each result in a
 * parallel string array so that later requests skip the decoding. Each numbered getter first reads
 * its own slot of Cache. Only when that slot is null does it call DecodeString with a fixed byte
 * offset and byte length; DecodeString decodes the slice, stores the text in the slot and returns
 * it. The slices sit end to end: each starts where the previous one ended, running from byte 0 to
 * byte 5965 across 375 slots numbered 0 to 374. Both arrays are static and must be assigned before
 * the first getter call, with at least 375 cache slots and 5965 bytes.
 */
using System.Runtime.InteropServices;
namespace App.Resources {
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal partial class LookupTable {
    /// <summary>
    /// Holds every slice back to back, and the getters address it by byte offset and byte length,
    /// not by character position. A slice that cuts a multi-byte character in half decodes with a
    /// replacement character in its place. The last slice, slot 374, ends at byte 5965, so a
    /// shorter array makes that getter throw ArgumentOutOfRangeException inside the decoding call.
    /// </summary>
    internal static byte[] EncodedBytes;
    /// <summary>
    /// Has one slot per getter, indexed 0 to 374, so it needs at least 375 elements; a null slot
    /// means not yet decoded. Nothing shown here allocates it, so a getter called while it is still
    /// null throws NullReferenceException before any decoding happens. A slot that already holds a
    /// non-null string is returned as is, without checking it against the bytes.
    /// </summary>
    internal static string[] Cache;

    /// <summary>
    /// Decodes length bytes starting at offset and stores the text in Cache[index] unconditionally,
    /// overwriting whatever was there. The check for an existing value is done by each caller's ??
    /// operator, not here. If the byte range runs past the end of EncodedBytes, GetString throws
    /// before Cache is written, so the slot stays null and the next call tries again.
    /// </summary>
    static string DecodeString(int index, int offset, int length) {
      // Encoding.UTF8 replaces invalid byte sequences with U+FFFD instead of throwing. The length
      // counts bytes, so the resulting string has at most that many chars. For example, two bytes
      // that form a single two-byte sequence give a one-char string, while two ASCII bytes give
      // two chars.
      var text = System.Text.Encoding.UTF8.GetString(EncodedBytes, offset, length);
      // The getter's null check can only succeed on later calls because the text is stored here
      // before it is returned. If two threads both find the slot null, both decode and both write;
      // the slot ends up holding whichever write came last, and each caller still gets the text it
      // decoded itself.
      Cache[index] = text;
      // The caller gets the same instance that was just stored, so it and every later cached read
      // share one string object, unless another write replaces the slot in between.
      return text;
    }
    /// <summary>
    /// Forwards straight to DecodeString without looking at Cache. Each call therefore decodes
    /// again and replaces the cached string for that index, even when one is already stored.
    /// </summary>
    static string ReadText(int index, int offset, int length) => DecodeString(index, offset, length);

    /// <summary>
    /// Named arguments let these calls list offset first even though DecodeString declares index
    /// first, so renaming a parameter of DecodeString breaks every getter. Slot 0 reads bytes 0
    /// through 25, and the next slice starts at 26, which is 0 plus 26.
    /// </summary>
    public static string GetString0() => Cache[0] ?? DecodeString(offset: 0, index: 0, length: 26);
    /// <summary>
    /// 26 + 50 = 76, which is the offset GetString2 uses. Every getter's offset equals the previous
    /// offset plus the previous length, so changing one length means shifting all the offsets after
    /// it.
    /// </summary>
    public static string GetString1() => Cache[1] ?? DecodeString(offset: 26, index: 1, length: 50);
    /// <summary>
    /// Reads bytes 76 through 105; 76 + 30 = 106 is where slot 3 begins.
    /// </summary>
    public static string GetString2() => Cache[2] ?? DecodeString(offset: 76, index: 2, length: 30);
    /// <summary>
    /// A four-byte slice, 106 through 109, can decode to anywhere from one to four chars, depending
    /// on how the bytes group into UTF-8 sequences.
    /// </summary>
    public static string GetString3() => Cache[3] ?? DecodeString(offset: 106, index: 3, length: 4);
    /// <summary>
    /// The index passed in matches the number in the method name, and no two getters share one.
    /// Reusing an index would make two getters return whichever of their strings was decoded first.
    /// </summary>
    public static string GetString4() => Cache[4] ?? DecodeString(offset: 110, index: 4, length: 7);
    /// <summary>
    /// 110 + 7 = 117, so this slice starts right after slot 4's seven bytes.
    /// </summary>
    public static string GetString5() => Cache[5] ?? DecodeString(offset: 117, index: 5, length: 4);
    /// <summary>
    /// Spans 75 bytes, 121 through 195, so its string has at most 75 chars.
    /// </summary>
    public static string GetString6() => Cache[6] ?? DecodeString(offset: 121, index: 6, length: 75);
    public static string GetString7() => Cache[7] ?? DecodeString(offset: 196, index: 7, length: 8);
    /// <summary>
    /// A single byte always decodes to exactly one char: either an ASCII character or U+FFFD for a
    /// byte that cannot stand alone in UTF-8.
    /// </summary>
    public static string GetString8() => Cache[8] ?? DecodeString(offset: 204, index: 8, length: 1);
    /// <summary>
    /// 205 + 38 = 243, the start of slot 10.
    /// </summary>
    public static string GetString9() => Cache[9] ?? DecodeString(offset: 205, index: 9, length: 38);
    public static string GetString10() => Cache[10] ?? DecodeString(offset: 243, index: 10, length: 24);
    public static string GetString11() => Cache[11] ?? DecodeString(offset: 267, index: 11, length: 47);
    public static string GetString12() => Cache[12] ?? DecodeString(offset: 314, index: 12, length: 59);
    public static string GetString13() => Cache[13] ?? DecodeString(offset: 373, index: 13, length: 6);
    /// <summary>
    /// 379 + 66 = 445, where the one-byte slice of slot 15 sits.
    /// </summary>
    public static string GetString14() => Cache[14] ?? DecodeString(offset: 379, index: 14, length: 66);
    /// <summary>
    /// Reads only byte 445; slot 16 starts at 446.
    /// </summary>
    public static string GetString15() => Cache[15] ?? DecodeString(offset: 445, index: 15, length: 1);
    public static string GetString16() => Cache[16] ?? DecodeString(offset: 446, index: 16, length: 11);
    public static string GetString17() => Cache[17] ?? DecodeString(offset: 457, index: 17, length: 4);
    public static string GetString18() => Cache[18] ?? DecodeString(offset: 461, index: 18, length: 12);
    public static string GetString19() => Cache[19] ?? DecodeString(offset: 473, index: 19, length: 13);
    public static string GetString20() => Cache[20] ?? DecodeString(offset: 486, index: 20, length: 6);
    public static string GetString21() => Cache[21] ?? DecodeString(offset: 492, index: 21, length: 5);
    public static string GetString22() => Cache[22] ?? DecodeString(offset: 497, index: 22, length: 18);
    /// <summary>
    /// Covers 135 bytes, 515 through 649. 515 + 135 = 650, which is the offset of both of the next
    /// two getters.
    /// </summary>
    public static string GetString23() => Cache[23] ?? DecodeString(offset: 515, index: 23, length: 135);
    /// <summary>
    /// A length of 0 makes GetString return an empty string rather than null, so the ?? stores it
    /// and later calls are served from Cache without decoding. No byte at offset 650 is read here.
    /// </summary>
    public static string GetString24() => Cache[24] ?? DecodeString(offset: 650, index: 24, length: 0);
    /// <summary>
    /// Starts at 650, the same offset as slot 24, because that slice is empty; this one reads bytes
    /// 650 through 654.
    /// </summary>
    public static string GetString25() => Cache[25] ?? DecodeString(offset: 650, index: 25, length: 5);
    public static string GetString26() => Cache[26] ?? DecodeString(offset: 655, index: 26, length: 15);
    public static string GetString27() => Cache[27] ?? DecodeString(offset: 670, index: 27, length: 17);
    public static string GetString28() => Cache[28] ?? DecodeString(offset: 687, index: 28, length: 5);
    /// <summary>
    /// 692 + 33 = 725, the start of slot 30.
    /// </summary>
    public static string GetString29() => Cache[29] ?? DecodeString(offset: 692, index: 29, length: 33);
    public static string GetString30() => Cache[30] ?? DecodeString(offset: 725, index: 30, length: 23);
    public static string GetString31() => Cache[31] ?? DecodeString(offset: 748, index: 31, length: 3);
    public static string GetString32() => Cache[32] ?? DecodeString(offset: 751, index: 32, length: 6);
    public static string GetString33() => Cache[33] ?? DecodeString(offset: 757, index: 33, length: 27);
    public static string GetString34() => Cache[34] ?? DecodeString(offset: 784, index: 34, length: 7);
    public static string GetString35() => Cache[35] ?? DecodeString(offset: 791, index: 35, length: 6);
    /// <summary>
    /// An 80-byte slice, 797 through 876, directly followed by slot 37 at 877.
    /// </summary>
    public static string GetString36() => Cache[36] ?? DecodeString(offset: 797, index: 36, length: 80);
    public static string GetString37() => Cache[37] ?? DecodeString(offset: 877, index: 37, length: 7);
    public static string GetString38() => Cache[38] ?? DecodeString(offset: 884, index: 38, length: 19);
    public static string GetString39() => Cache[39] ?? DecodeString(offset: 903, index: 39, length: 16);
    public static string GetString40() => Cache[40] ?? DecodeString(offset: 919, index: 40, length: 18);
    /// <summary>
    /// Another one-byte slice, byte 937, so its string is exactly one char long.
    /// </summary>
    public static string GetString41() => Cache[41] ?? DecodeString(offset: 937, index: 41, length: 1);
    public static string GetString42() => Cache[42] ?? DecodeString(offset: 938, index: 42, length: 8);
    public static string GetString43() => Cache[43] ?? DecodeString(offset: 946, index: 43, length: 19);
    public static string GetString44() => Cache[44] ?? DecodeString(offset: 965, index: 44, length: 14);
    public static string GetString45() => Cache[45] ?? DecodeString(offset: 979, index: 45, length: 15);
    /// <summary>
    /// 994 + 14 = 1008, the offset of slot 47.
    /// </summary>
    public static string GetString46() => Cache[46] ?? DecodeString(offset: 994, index: 46, length: 14);
    public static string GetString47() => Cache[47] ?? DecodeString(offset: 1008, index: 47, length: 19);
    public static string GetString48() => Cache[48] ?? DecodeString(offset: 1027, index: 48, length: 19);
    public static string GetString49() => Cache[49] ?? DecodeString(offset: 1046, index: 49, length: 12);
    public static string GetString50() => Cache[50] ?? DecodeString(offset: 1058, index: 50, length: 6);
    public static string GetString51() => Cache[51] ?? DecodeString(offset: 1064, index: 51, length: 13);
    public static string GetString52() => Cache[52] ?? DecodeString(offset: 1077, index: 52, length: 12);
    public static string GetString53() => Cache[53] ?? DecodeString(offset: 1089, index: 53, length: 8);
    public static string GetString54() => Cache[54] ?? DecodeString(offset: 1097, index: 54, length: 25);
    /// <summary>
    /// Slots 55, 56 and 57 are each two bytes long, at 1122, 1124 and 1126, so together they span
    /// 1122 through 1127 and slot 58 begins at 1128.
    /// </summary>
    public static string GetString55() => Cache[55] ?? DecodeString(offset: 1122, index: 55, length: 2);
    public static string GetString56() => Cache[56] ?? DecodeString(offset: 1124, index: 56, length: 2);
    public static string GetString57() => Cache[57] ?? DecodeString(offset: 1126, index: 57, length: 2);
    /// <summary>
    /// 1128 + 22 = 1150, which is slot 59's offset; slot 59 also has length 22 and ends at 1172.
    /// </summary>
    public static string GetString58() => Cache[58] ?? DecodeString(offset: 1128, index: 58, length: 22);
    public static string GetString59() => Cache[59] ?? DecodeString(offset: 1150, index: 59, length: 22);
    public static string GetString60() => Cache[60] ?? DecodeString(offset: 1172, index: 60, length: 14);
    public static string GetString61() => Cache[61] ?? DecodeString(offset: 1186, index: 61, length: 10);
    /// <summary>
    /// Reads 35 bytes, 1196 through 1230; 1196 + 35 = 1231.
    /// </summary>
    public static string GetString62() => Cache[62] ?? DecodeString(offset: 1196, index: 62, length: 35);
    public static string GetString63() => Cache[63] ?? DecodeString(offset: 1231, index: 63, length: 24);
    public static string GetString64() => Cache[64] ?? DecodeString(offset: 1255, index: 64, length: 13);
    public static string GetString65() => Cache[65] ?? DecodeString(offset: 1268, index: 65, length: 14);
    public static string GetString66() => Cache[66] ?? DecodeString(offset: 1282, index: 66, length: 8);
    public static string GetString67() => Cache[67] ?? DecodeString(offset: 1290, index: 67, length: 11);
    public static string GetString68() => Cache[68] ?? DecodeString(offset: 1301, index: 68, length: 14);
    public static string GetString69() => Cache[69] ?? DecodeString(offset: 1315, index: 69, length: 12);
    public static string GetString70() => Cache[70] ?? DecodeString(offset: 1327, index: 70, length: 13);
    /// <summary>
    /// Single byte at 1340, between slot 70's end and slot 72's start at 1341.
    /// </summary>
    public static string GetString71() => Cache[71] ?? DecodeString(offset: 1340, index: 71, length: 1);
    public static string GetString72() => Cache[72] ?? DecodeString(offset: 1341, index: 72, length: 10);
    public static string GetString73() => Cache[73] ?? DecodeString(offset: 1351, index: 73, length: 10);
    public static string GetString74() => Cache[74] ?? DecodeString(offset: 1361, index: 74, length: 11);
    public static string GetString75() => Cache[75] ?? DecodeString(offset: 1372, index: 75, length: 18);
    public static string GetString76() => Cache[76] ?? DecodeString(offset: 1390, index: 76, length: 1);
    /// <summary>
    /// 1391 + 32 = 1423, the start of slot 78.
    /// </summary>
    public static string GetString77() => Cache[77] ?? DecodeString(offset: 1391, index: 77, length: 32);
    public static string GetString78() => Cache[78] ?? DecodeString(offset: 1423, index: 78, length: 9);
    public static string GetString79() => Cache[79] ?? DecodeString(offset: 1432, index: 79, length: 13);
    public static string GetString80() => Cache[80] ?? DecodeString(offset: 1445, index: 80, length: 3);
    /// <summary>
    /// Two bytes at 1448 give either one char, if they form one two-byte sequence, or two chars
    /// otherwise.
    /// </summary>
    public static string GetString81() => Cache[81] ?? DecodeString(offset: 1448, index: 81, length: 2);
    public static string GetString82() => Cache[82] ?? DecodeString(offset: 1450, index: 82, length: 8);
    public static string GetString83() => Cache[83] ?? DecodeString(offset: 1458, index: 83, length: 5);
    public static string GetString84() => Cache[84] ?? DecodeString(offset: 1463, index: 84, length: 13);
    public static string GetString85() => Cache[85] ?? DecodeString(offset: 1476, index: 85, length: 4);
    public static string GetString86() => Cache[86] ?? DecodeString(offset: 1480, index: 86, length: 5);
    public static string GetString87() => Cache[87] ?? DecodeString(offset: 1485, index: 87, length: 4);
    public static string GetString88() => Cache[88] ?? DecodeString(offset: 1489, index: 88, length: 7);
    public static string GetString89() => Cache[89] ?? DecodeString(offset: 1496, index: 89, length: 8);
    public static string GetString90() => Cache[90] ?? DecodeString(offset: 1504, index: 90, length: 9);
    /// <summary>
    /// Two bytes at 1513 and 1514; the next slice starts at 1515.
    /// </summary>
    public static string GetString91() => Cache[91] ?? DecodeString(offset: 1513, index: 91, length: 2);
    public static string GetString92() => Cache[92] ?? DecodeString(offset: 1515, index: 92, length: 3);
    public static string GetString93() => Cache[93] ?? DecodeString(offset: 1518, index: 93, length: 1);
    public static string GetString94() => Cache[94] ?? DecodeString(offset: 1519, index: 94, length: 7);
    /// <summary>
    /// 1526 + 17 = 1543, the start of slot 96.
    /// </summary>
    public static string GetString95() => Cache[95] ?? DecodeString(offset: 1526, index: 95, length: 17);
    public static string GetString96() => Cache[96] ?? DecodeString(offset: 1543, index: 96, length: 20);
    public static string GetString97() => Cache[97] ?? DecodeString(offset: 1563, index: 97, length: 14);
    public static string GetString98() => Cache[98] ?? DecodeString(offset: 1577, index: 98, length: 14);
    public static string GetString99() => Cache[99] ?? DecodeString(offset: 1591, index: 99, length: 13);
    public static string GetString100() => Cache[100] ?? DecodeString(offset: 1604, index: 100, length: 7);
    public static string GetString101() => Cache[101] ?? DecodeString(offset: 1611, index: 101, length: 29);
    public static string GetString102() => Cache[102] ?? DecodeString(offset: 1640, index: 102, length: 5);
    public static string GetString103() => Cache[103] ?? DecodeString(offset: 1645, index: 103, length: 7);
    public static string GetString104() => Cache[104] ?? DecodeString(offset: 1652, index: 104, length: 10);
    public static string GetString105() => Cache[105] ?? DecodeString(offset: 1662, index: 105, length: 3);
    /// <summary>
    /// Slots 106 through 109 are all seven bytes long, at 1665, 1672, 1679 and 1686. Four times
    /// seven is 28, so slot 110 starts at 1693.
    /// </summary>
    public static string GetString106() => Cache[106] ?? DecodeString(offset: 1665, index: 106, length: 7);
    public static string GetString107() => Cache[107] ?? DecodeString(offset: 1672, index: 107, length: 7);
    public static string GetString108() => Cache[108] ?? DecodeString(offset: 1679, index: 108, length: 7);
    public static string GetString109() => Cache[109] ?? DecodeString(offset: 1686, index: 109, length: 7);
    public static string GetString110() => Cache[110] ?? DecodeString(offset: 1693, index: 110, length: 6);
    public static string GetString111() => Cache[111] ?? DecodeString(offset: 1699, index: 111, length: 10);
    public static string GetString112() => Cache[112] ?? DecodeString(offset: 1709, index: 112, length: 11);
    public static string GetString113() => Cache[113] ?? DecodeString(offset: 1720, index: 113, length: 24);
    /// <summary>
    /// Thirty bytes, 1744 through 1773, with slot 115 starting at 1774.
    /// </summary>
    public static string GetString114() => Cache[114] ?? DecodeString(offset: 1744, index: 114, length: 30);
    public static string GetString115() => Cache[115] ?? DecodeString(offset: 1774, index: 115, length: 3);
    public static string GetString116() => Cache[116] ?? DecodeString(offset: 1777, index: 116, length: 6);
    public static string GetString117() => Cache[117] ?? DecodeString(offset: 1783, index: 117, length: 4);
    public static string GetString118() => Cache[118] ?? DecodeString(offset: 1787, index: 118, length: 5);
    public static string GetString119() => Cache[119] ?? DecodeString(offset: 1792, index: 119, length: 6);
    public static string GetString120() => Cache[120] ?? DecodeString(offset: 1798, index: 120, length: 7);
    public static string GetString121() => Cache[121] ?? DecodeString(offset: 1805, index: 121, length: 5);
    public static string GetString122() => Cache[122] ?? DecodeString(offset: 1810, index: 122, length: 11);
    public static string GetString123() => Cache[123] ?? DecodeString(offset: 1821, index: 123, length: 21);
    public static string GetString124() => Cache[124] ?? DecodeString(offset: 1842, index: 124, length: 4);
    /// <summary>
    /// Slots 125 and 126 are consecutive one-byte slices at 1846 and 1847, and each decodes to
    /// exactly one char.
    /// </summary>
    public static string GetString125() => Cache[125] ?? DecodeString(offset: 1846, index: 125, length: 1);
    public static string GetString126() => Cache[126] ?? DecodeString(offset: 1847, index: 126, length: 1);
    public static string GetString127() => Cache[127] ?? DecodeString(offset: 1848, index: 127, length: 9);
    public static string GetString128() => Cache[128] ?? DecodeString(offset: 1857, index: 128, length: 7);
    public static string GetString129() => Cache[129] ?? DecodeString(offset: 1864, index: 129, length: 16);
    public static string GetString130() => Cache[130] ?? DecodeString(offset: 1880, index: 130, length: 16);
    /// <summary>
    /// 1896 + 25 = 1921, where slot 132 begins.
    /// </summary>
    public static string GetString131() => Cache[131] ?? DecodeString(offset: 1896, index: 131, length: 25);
    public static string GetString132() => Cache[132] ?? DecodeString(offset: 1921, index: 132, length: 13);
    public static string GetString133() => Cache[133] ?? DecodeString(offset: 1934, index: 133, length: 5);
    public static string GetString134() => Cache[134] ?? DecodeString(offset: 1939, index: 134, length: 10);
    public static string GetString135() => Cache[135] ?? DecodeString(offset: 1949, index: 135, length: 9);
    public static string GetString136() => Cache[136] ?? DecodeString(offset: 1958, index: 136, length: 13);
    public static string GetString137() => Cache[137] ?? DecodeString(offset: 1971, index: 137, length: 13);
    public static string GetString138() => Cache[138] ?? DecodeString(offset: 1984, index: 138, length: 15);
    public static string GetString139() => Cache[139] ?? DecodeString(offset: 1999, index: 139, length: 19);
    public static string GetString140() => Cache[140] ?? DecodeString(offset: 2018, index: 140, length: 2);
    public static string GetString141() => Cache[141] ?? DecodeString(offset: 2020, index: 141, length: 10);
    public static string GetString142() => Cache[142] ?? DecodeString(offset: 2030, index: 142, length: 4);
    public static string GetString143() => Cache[143] ?? DecodeString(offset: 2034, index: 143, length: 4);
    public static string GetString144() => Cache[144] ?? DecodeString(offset: 2038, index: 144, length: 11);
    public static string GetString145() => Cache[145] ?? DecodeString(offset: 2049, index: 145, length: 5);
    public static string GetString146() => Cache[146] ?? DecodeString(offset: 2054, index: 146, length: 11);
    public static string GetString147() => Cache[147] ?? DecodeString(offset: 2065, index: 147, length: 14);
    /// <summary>
    /// With 139 bytes, 2079 through 2217, this is the longest slice in the table; 2079 + 139 =
    /// 2218.
    /// </summary>
    public static string GetString148() => Cache[148] ?? DecodeString(offset: 2079, index: 148, length: 139);
    /// <summary>
    /// A one-byte slice at 2218, directly after the longest one.
    /// </summary>
    public static string GetString149() => Cache[149] ?? DecodeString(offset: 2218, index: 149, length: 1);
    public static string GetString150() => Cache[150] ?? DecodeString(offset: 2219, index: 150, length: 25);
    public static string GetString151() => Cache[151] ?? DecodeString(offset: 2244, index: 151, length: 16);
    public static string GetString152() => Cache[152] ?? DecodeString(offset: 2260, index: 152, length: 8);
    /// <summary>
    /// 2268 + 57 = 2325, the start of the three-byte slot 154.
    /// </summary>
    public static string GetString153() => Cache[153] ?? DecodeString(offset: 2268, index: 153, length: 57);
    public static string GetString154() => Cache[154] ?? DecodeString(offset: 2325, index: 154, length: 3);
    public static string GetString155() => Cache[155] ?? DecodeString(offset: 2328, index: 155, length: 7);
    public static string GetString156() => Cache[156] ?? DecodeString(offset: 2335, index: 156, length: 12);
    public static string GetString157() => Cache[157] ?? DecodeString(offset: 2347, index: 157, length: 17);
    public static string GetString158() => Cache[158] ?? DecodeString(offset: 2364, index: 158, length: 16);
    public static string GetString159() => Cache[159] ?? DecodeString(offset: 2380, index: 159, length: 14);
    public static string GetString160() => Cache[160] ?? DecodeString(offset: 2394, index: 160, length: 21);
    public static string GetString161() => Cache[161] ?? DecodeString(offset: 2415, index: 161, length: 13);
    public static string GetString162() => Cache[162] ?? DecodeString(offset: 2428, index: 162, length: 13);
    /// <summary>
    /// Reads 46 bytes, 2441 through 2486; slot 164 follows at 2487.
    /// </summary>
    public static string GetString163() => Cache[163] ?? DecodeString(offset: 2441, index: 163, length: 46);
    public static string GetString164() => Cache[164] ?? DecodeString(offset: 2487, index: 164, length: 7);
    public static string GetString165() => Cache[165] ?? DecodeString(offset: 2494, index: 165, length: 8);
    public static string GetString166() => Cache[166] ?? DecodeString(offset: 2502, index: 166, length: 7);
    public static string GetString167() => Cache[167] ?? DecodeString(offset: 2509, index: 167, length: 6);
    public static string GetString168() => Cache[168] ?? DecodeString(offset: 2515, index: 168, length: 24);
    public static string GetString169() => Cache[169] ?? DecodeString(offset: 2539, index: 169, length: 8);
    public static string GetString170() => Cache[170] ?? DecodeString(offset: 2547, index: 170, length: 7);
    public static string GetString171() => Cache[171] ?? DecodeString(offset: 2554, index: 171, length: 25);
    public static string GetString172() => Cache[172] ?? DecodeString(offset: 2579, index: 172, length: 9);
    public static string GetString173() => Cache[173] ?? DecodeString(offset: 2588, index: 173, length: 16);
    public static string GetString174() => Cache[174] ?? DecodeString(offset: 2604, index: 174, length: 5);
    public static string GetString175() => Cache[175] ?? DecodeString(offset: 2609, index: 175, length: 18);
    public static string GetString176() => Cache[176] ?? DecodeString(offset: 2627, index: 176, length: 18);
    public static string GetString177() => Cache[177] ?? DecodeString(offset: 2645, index: 177, length: 12);
    public static string GetString178() => Cache[178] ?? DecodeString(offset: 2657, index: 178, length: 15);
    public static string GetString179() => Cache[179] ?? DecodeString(offset: 2672, index: 179, length: 12);
    public static string GetString180() => Cache[180] ?? DecodeString(offset: 2684, index: 180, length: 16);
    /// <summary>
    /// 2700 + 26 = 2726, the start of slot 182.
    /// </summary>
    public static string GetString181() => Cache[181] ?? DecodeString(offset: 2700, index: 181, length: 26);
    public static string GetString182() => Cache[182] ?? DecodeString(offset: 2726, index: 182, length: 15);
    public static string GetString183() => Cache[183] ?? DecodeString(offset: 2741, index: 183, length: 11);
    public static string GetString184() => Cache[184] ?? DecodeString(offset: 2752, index: 184, length: 3);
    public static string GetString185() => Cache[185] ?? DecodeString(offset: 2755, index: 185, length: 15);
    public static string GetString186() => Cache[186] ?? DecodeString(offset: 2770, index: 186, length: 14);
    public static string GetString187() => Cache[187] ?? DecodeString(offset: 2784, index: 187, length: 20);
    public static string GetString188() => Cache[188] ?? DecodeString(offset: 2804, index: 188, length: 8);
    public static string GetString189() => Cache[189] ?? DecodeString(offset: 2812, index: 189, length: 4);
    /// <summary>
    /// Slots 190 and 191 are one byte each, at 2816 and 2817, so slot 192 starts at 2818.
    /// </summary>
    public static string GetString190() => Cache[190] ?? DecodeString(offset: 2816, index: 190, length: 1);
    public static string GetString191() => Cache[191] ?? DecodeString(offset: 2817, index: 191, length: 1);
    public static string GetString192() => Cache[192] ?? DecodeString(offset: 2818, index: 192, length: 11);
    public static string GetString193() => Cache[193] ?? DecodeString(offset: 2829, index: 193, length: 8);
    /// <summary>
    /// 2837 + 33 = 2870, where the five-byte slot 195 begins.
    /// </summary>
    public static string GetString194() => Cache[194] ?? DecodeString(offset: 2837, index: 194, length: 33);
    public static string GetString195() => Cache[195] ?? DecodeString(offset: 2870, index: 195, length: 5);
    public static string GetString196() => Cache[196] ?? DecodeString(offset: 2875, index: 196, length: 6);
    public static string GetString197() => Cache[197] ?? DecodeString(offset: 2881, index: 197, length: 12);
    /// <summary>
    /// Forty-seven bytes, 2893 through 2939; slot 199 starts at 2940.
    /// </summary>
    public static string GetString198() => Cache[198] ?? DecodeString(offset: 2893, index: 198, length: 47);
    public static string GetString199() => Cache[199] ?? DecodeString(offset: 2940, index: 199, length: 10);
    public static string GetString200() => Cache[200] ?? DecodeString(offset: 2950, index: 200, length: 9);
    public static string GetString201() => Cache[201] ?? DecodeString(offset: 2959, index: 201, length: 12);
    /// <summary>
    /// 2971 + 39 = 3010, the start of slot 203.
    /// </summary>
    public static string GetString202() => Cache[202] ?? DecodeString(offset: 2971, index: 202, length: 39);
    public static string GetString203() => Cache[203] ?? DecodeString(offset: 3010, index: 203, length: 15);
    public static string GetString204() => Cache[204] ?? DecodeString(offset: 3025, index: 204, length: 9);
    /// <summary>
    /// 3034 + 36 = 3070, the offset of slot 206.
    /// </summary>
    public static string GetString205() => Cache[205] ?? DecodeString(offset: 3034, index: 205, length: 36);
    public static string GetString206() => Cache[206] ?? DecodeString(offset: 3070, index: 206, length: 27);
    public static string GetString207() => Cache[207] ?? DecodeString(offset: 3097, index: 207, length: 28);
    public static string GetString208() => Cache[208] ?? DecodeString(offset: 3125, index: 208, length: 22);
    public static string GetString209() => Cache[209] ?? DecodeString(offset: 3147, index: 209, length: 20);
    public static string GetString210() => Cache[210] ?? DecodeString(offset: 3167, index: 210, length: 11);
    public static string GetString211() => Cache[211] ?? DecodeString(offset: 3178, index: 211, length: 32);
    /// <summary>
    /// Reads 37 bytes, 3210 through 3246; 3210 + 37 = 3247.
    /// </summary>
    public static string GetString212() => Cache[212] ?? DecodeString(offset: 3210, index: 212, length: 37);
    public static string GetString213() => Cache[213] ?? DecodeString(offset: 3247, index: 213, length: 13);
    public static string GetString214() => Cache[214] ?? DecodeString(offset: 3260, index: 214, length: 34);
    public static string GetString215() => Cache[215] ?? DecodeString(offset: 3294, index: 215, length: 33);
    public static string GetString216() => Cache[216] ?? DecodeString(offset: 3327, index: 216, length: 14);
    public static string GetString217() => Cache[217] ?? DecodeString(offset: 3341, index: 217, length: 11);
    public static string GetString218() => Cache[218] ?? DecodeString(offset: 3352, index: 218, length: 13);
    public static string GetString219() => Cache[219] ?? DecodeString(offset: 3365, index: 219, length: 20);
    public static string GetString220() => Cache[220] ?? DecodeString(offset: 3385, index: 220, length: 6);
    public static string GetString221() => Cache[221] ?? DecodeString(offset: 3391, index: 221, length: 3);
    public static string GetString222() => Cache[222] ?? DecodeString(offset: 3394, index: 222, length: 4);
    public static string GetString223() => Cache[223] ?? DecodeString(offset: 3398, index: 223, length: 7);
    public static string GetString224() => Cache[224] ?? DecodeString(offset: 3405, index: 224, length: 9);
    /// <summary>
    /// Slots 225 and 226 both span 29 bytes, at 3414 and 3443, so slot 227 starts at 3414 + 58 =
    /// 3472.
    /// </summary>
    public static string GetString225() => Cache[225] ?? DecodeString(offset: 3414, index: 225, length: 29);
    public static string GetString226() => Cache[226] ?? DecodeString(offset: 3443, index: 226, length: 29);
    public static string GetString227() => Cache[227] ?? DecodeString(offset: 3472, index: 227, length: 7);
    public static string GetString228() => Cache[228] ?? DecodeString(offset: 3479, index: 228, length: 21);
    public static string GetString229() => Cache[229] ?? DecodeString(offset: 3500, index: 229, length: 14);
    public static string GetString230() => Cache[230] ?? DecodeString(offset: 3514, index: 230, length: 22);
    public static string GetString231() => Cache[231] ?? DecodeString(offset: 3536, index: 231, length: 5);
    public static string GetString232() => Cache[232] ?? DecodeString(offset: 3541, index: 232, length: 26);
    public static string GetString233() => Cache[233] ?? DecodeString(offset: 3567, index: 233, length: 11);
    public static string GetString234() => Cache[234] ?? DecodeString(offset: 3578, index: 234, length: 22);
    public static string GetString235() => Cache[235] ?? DecodeString(offset: 3600, index: 235, length: 7);
    public static string GetString236() => Cache[236] ?? DecodeString(offset: 3607, index: 236, length: 26);
    public static string GetString237() => Cache[237] ?? DecodeString(offset: 3633, index: 237, length: 10);
    public static string GetString238() => Cache[238] ?? DecodeString(offset: 3643, index: 238, length: 23);
    /// <summary>
    /// 3666 + 28 = 3694, the start of the six-byte slot 240.
    /// </summary>
    public static string GetString239() => Cache[239] ?? DecodeString(offset: 3666, index: 239, length: 28);
    public static string GetString240() => Cache[240] ?? DecodeString(offset: 3694, index: 240, length: 6);
    public static string GetString241() => Cache[241] ?? DecodeString(offset: 3700, index: 241, length: 25);
    public static string GetString242() => Cache[242] ?? DecodeString(offset: 3725, index: 242, length: 6);
    public static string GetString243() => Cache[243] ?? DecodeString(offset: 3731, index: 243, length: 12);
    public static string GetString244() => Cache[244] ?? DecodeString(offset: 3743, index: 244, length: 7);
    public static string GetString245() => Cache[245] ?? DecodeString(offset: 3750, index: 245, length: 19);
    public static string GetString246() => Cache[246] ?? DecodeString(offset: 3769, index: 246, length: 29);
    public static string GetString247() => Cache[247] ?? DecodeString(offset: 3798, index: 247, length: 30);
    /// <summary>
    /// A single byte at 3828 that yields exactly one char.
    /// </summary>
    public static string GetString248() => Cache[248] ?? DecodeString(offset: 3828, index: 248, length: 1);
    /// <summary>
    /// Slots 249 and 250 run 29 and 30 bytes, from 3829 to 3858 and from 3858 to 3888.
    /// </summary>
    public static string GetString249() => Cache[249] ?? DecodeString(offset: 3829, index: 249, length: 29);
    public static string GetString250() => Cache[250] ?? DecodeString(offset: 3858, index: 250, length: 30);
    public static string GetString251() => Cache[251] ?? DecodeString(offset: 3888, index: 251, length: 9);
    public static string GetString252() => Cache[252] ?? DecodeString(offset: 3897, index: 252, length: 9);
    public static string GetString253() => Cache[253] ?? DecodeString(offset: 3906, index: 253, length: 6);
    public static string GetString254() => Cache[254] ?? DecodeString(offset: 3912, index: 254, length: 15);
    public static string GetString255() => Cache[255] ?? DecodeString(offset: 3927, index: 255, length: 12);
    /// <summary>
    /// 3939 + 24 = 3963, the offset of slot 257.
    /// </summary>
    public static string GetString256() => Cache[256] ?? DecodeString(offset: 3939, index: 256, length: 24);
    public static string GetString257() => Cache[257] ?? DecodeString(offset: 3963, index: 257, length: 13);
    public static string GetString258() => Cache[258] ?? DecodeString(offset: 3976, index: 258, length: 17);
    public static string GetString259() => Cache[259] ?? DecodeString(offset: 3993, index: 259, length: 16);
    public static string GetString260() => Cache[260] ?? DecodeString(offset: 4009, index: 260, length: 19);
    public static string GetString261() => Cache[261] ?? DecodeString(offset: 4028, index: 261, length: 18);
    public static string GetString262() => Cache[262] ?? DecodeString(offset: 4046, index: 262, length: 8);
    public static string GetString263() => Cache[263] ?? DecodeString(offset: 4054, index: 263, length: 8);
    public static string GetString264() => Cache[264] ?? DecodeString(offset: 4062, index: 264, length: 16);
    public static string GetString265() => Cache[265] ?? DecodeString(offset: 4078, index: 265, length: 7);
    public static string GetString266() => Cache[266] ?? DecodeString(offset: 4085, index: 266, length: 10);
    /// <summary>
    /// Four bytes, 4095 through 4098; slot 268 begins at 4099.
    /// </summary>
    public static string GetString267() => Cache[267] ?? DecodeString(offset: 4095, index: 267, length: 4);
    public static string GetString268() => Cache[268] ?? DecodeString(offset: 4099, index: 268, length: 11);
    public static string GetString269() => Cache[269] ?? DecodeString(offset: 4110, index: 269, length: 8);
    public static string GetString270() => Cache[270] ?? DecodeString(offset: 4118, index: 270, length: 5);
    public static string GetString271() => Cache[271] ?? DecodeString(offset: 4123, index: 271, length: 4);
    public static string GetString272() => Cache[272] ?? DecodeString(offset: 4127, index: 272, length: 5);
    public static string GetString273() => Cache[273] ?? DecodeString(offset: 4132, index: 273, length: 14);
    /// <summary>
    /// Reads 86 bytes, 4146 through 4231; 4146 + 86 = 4232 is slot 275's offset.
    /// </summary>
    public static string GetString274() => Cache[274] ?? DecodeString(offset: 4146, index: 274, length: 86);
    /// <summary>
    /// A 76-byte slice ending at byte 4307, so slot 276 starts at 4308.
    /// </summary>
    public static string GetString275() => Cache[275] ?? DecodeString(offset: 4232, index: 275, length: 76);
    /// <summary>
    /// Slots 276 and 277 both span 23 bytes, at 4308 and 4331, and together end at 4354.
    /// </summary>
    public static string GetString276() => Cache[276] ?? DecodeString(offset: 4308, index: 276, length: 23);
    public static string GetString277() => Cache[277] ?? DecodeString(offset: 4331, index: 277, length: 23);
    /// <summary>
    /// 4354 + 63 = 4417, the start of slot 279.
    /// </summary>
    public static string GetString278() => Cache[278] ?? DecodeString(offset: 4354, index: 278, length: 63);
    public static string GetString279() => Cache[279] ?? DecodeString(offset: 4417, index: 279, length: 13);
    public static string GetString280() => Cache[280] ?? DecodeString(offset: 4430, index: 280, length: 31);
    /// <summary>
    /// One byte at 4461, followed by slot 282 at 4462.
    /// </summary>
    public static string GetString281() => Cache[281] ?? DecodeString(offset: 4461, index: 281, length: 1);
    public static string GetString282() => Cache[282] ?? DecodeString(offset: 4462, index: 282, length: 9);
    public static string GetString283() => Cache[283] ?? DecodeString(offset: 4471, index: 283, length: 25);
    public static string GetString284() => Cache[284] ?? DecodeString(offset: 4496, index: 284, length: 32);
    /// <summary>
    /// Two bytes at 4528 and 4529; the string has one or two chars.
    /// </summary>
    public static string GetString285() => Cache[285] ?? DecodeString(offset: 4528, index: 285, length: 2);
    public static string GetString286() => Cache[286] ?? DecodeString(offset: 4530, index: 286, length: 7);
    public static string GetString287() => Cache[287] ?? DecodeString(offset: 4537, index: 287, length: 13);
    public static string GetString288() => Cache[288] ?? DecodeString(offset: 4550, index: 288, length: 3);
    public static string GetString289() => Cache[289] ?? DecodeString(offset: 4553, index: 289, length: 18);
    public static string GetString290() => Cache[290] ?? DecodeString(offset: 4571, index: 290, length: 4);
    public static string GetString291() => Cache[291] ?? DecodeString(offset: 4575, index: 291, length: 35);
    /// <summary>
    /// 4610 + 42 = 4652, where slot 293 begins.
    /// </summary>
    public static string GetString292() => Cache[292] ?? DecodeString(offset: 4610, index: 292, length: 42);
    public static string GetString293() => Cache[293] ?? DecodeString(offset: 4652, index: 293, length: 7);
    public static string GetString294() => Cache[294] ?? DecodeString(offset: 4659, index: 294, length: 9);
    public static string GetString295() => Cache[295] ?? DecodeString(offset: 4668, index: 295, length: 5);
    public static string GetString296() => Cache[296] ?? DecodeString(offset: 4673, index: 296, length: 3);
    /// <summary>
    /// Twenty-six bytes, 4676 through 4701; slot 298 starts at 4702.
    /// </summary>
    public static string GetString297() => Cache[297] ?? DecodeString(offset: 4676, index: 297, length: 26);
    public static string GetString298() => Cache[298] ?? DecodeString(offset: 4702, index: 298, length: 17);
    public static string GetString299() => Cache[299] ?? DecodeString(offset: 4719, index: 299, length: 22);
    public static string GetString300() => Cache[300] ?? DecodeString(offset: 4741, index: 300, length: 14);
    public static string GetString301() => Cache[301] ?? DecodeString(offset: 4755, index: 301, length: 15);
    public static string GetString302() => Cache[302] ?? DecodeString(offset: 4770, index: 302, length: 14);
    public static string GetString303() => Cache[303] ?? DecodeString(offset: 4784, index: 303, length: 15);
    public static string GetString304() => Cache[304] ?? DecodeString(offset: 4799, index: 304, length: 5);
    public static string GetString305() => Cache[305] ?? DecodeString(offset: 4804, index: 305, length: 13);
    public static string GetString306() => Cache[306] ?? DecodeString(offset: 4817, index: 306, length: 19);
    public static string GetString307() => Cache[307] ?? DecodeString(offset: 4836, index: 307, length: 17);
    /// <summary>
    /// A single byte at 4853 that yields one char, with slot 309 starting at 4854.
    /// </summary>
    public static string GetString308() => Cache[308] ?? DecodeString(offset: 4853, index: 308, length: 1);
    public static string GetString309() => Cache[309] ?? DecodeString(offset: 4854, index: 309, length: 19);
    public static string GetString310() => Cache[310] ?? DecodeString(offset: 4873, index: 310, length: 16);
    public static string GetString311() => Cache[311] ?? DecodeString(offset: 4889, index: 311, length: 8);
    public static string GetString312() => Cache[312] ?? DecodeString(offset: 4897, index: 312, length: 10);
    /// <summary>
    /// Reads only byte 4907; slot 314 begins at 4908.
    /// </summary>
    public static string GetString313() => Cache[313] ?? DecodeString(offset: 4907, index: 313, length: 1);
    public static string GetString314() => Cache[314] ?? DecodeString(offset: 4908, index: 314, length: 15);
    public static string GetString315() => Cache[315] ?? DecodeString(offset: 4923, index: 315, length: 4);
    public static string GetString316() => Cache[316] ?? DecodeString(offset: 4927, index: 316, length: 6);
    public static string GetString317() => Cache[317] ?? DecodeString(offset: 4933, index: 317, length: 6);
    public static string GetString318() => Cache[318] ?? DecodeString(offset: 4939, index: 318, length: 24);
    public static string GetString319() => Cache[319] ?? DecodeString(offset: 4963, index: 319, length: 25);
    public static string GetString320() => Cache[320] ?? DecodeString(offset: 4988, index: 320, length: 11);
    public static string GetString321() => Cache[321] ?? DecodeString(offset: 4999, index: 321, length: 17);
    public static string GetString322() => Cache[322] ?? DecodeString(offset: 5016, index: 322, length: 15);
    public static string GetString323() => Cache[323] ?? DecodeString(offset: 5031, index: 323, length: 12);
    /// <summary>
    /// An 89-byte slice, 5043 through 5131; 5043 + 89 = 5132.
    /// </summary>
    public static string GetString324() => Cache[324] ?? DecodeString(offset: 5043, index: 324, length: 89);
    public static string GetString325() => Cache[325] ?? DecodeString(offset: 5132, index: 325, length: 15);
    public static string GetString326() => Cache[326] ?? DecodeString(offset: 5147, index: 326, length: 12);
    /// <summary>
    /// Ninety-two bytes, 5159 through 5250, so slot 328 starts at 5251.
    /// </summary>
    public static string GetString327() => Cache[327] ?? DecodeString(offset: 5159, index: 327, length: 92);
    public static string GetString328() => Cache[328] ?? DecodeString(offset: 5251, index: 328, length: 21);
    public static string GetString329() => Cache[329] ?? DecodeString(offset: 5272, index: 329, length: 11);
    public static string GetString330() => Cache[330] ?? DecodeString(offset: 5283, index: 330, length: 19);
    /// <summary>
    /// Slots 331 and 332 are three bytes each, at 5302 and 5305, and slot 333 starts at 5308.
    /// </summary>
    public static string GetString331() => Cache[331] ?? DecodeString(offset: 5302, index: 331, length: 3);
    public static string GetString332() => Cache[332] ?? DecodeString(offset: 5305, index: 332, length: 3);
    public static string GetString333() => Cache[333] ?? DecodeString(offset: 5308, index: 333, length: 7);
    public static string GetString334() => Cache[334] ?? DecodeString(offset: 5315, index: 334, length: 13);
    public static string GetString335() => Cache[335] ?? DecodeString(offset: 5328, index: 335, length: 11);
    public static string GetString336() => Cache[336] ?? DecodeString(offset: 5339, index: 336, length: 32);
    public static string GetString337() => Cache[337] ?? DecodeString(offset: 5371, index: 337, length: 14);
    public static string GetString338() => Cache[338] ?? DecodeString(offset: 5385, index: 338, length: 15);
    public static string GetString339() => Cache[339] ?? DecodeString(offset: 5400, index: 339, length: 16);
    public static string GetString340() => Cache[340] ?? DecodeString(offset: 5416, index: 340, length: 16);
    public static string GetString341() => Cache[341] ?? DecodeString(offset: 5432, index: 341, length: 23);
    /// <summary>
    /// Slots 342 and 343 span 61 and 64 bytes: 5455 + 61 = 5516, and 5516 + 64 = 5580.
    /// </summary>
    public static string GetString342() => Cache[342] ?? DecodeString(offset: 5455, index: 342, length: 61);
    public static string GetString343() => Cache[343] ?? DecodeString(offset: 5516, index: 343, length: 64);
    public static string GetString344() => Cache[344] ?? DecodeString(offset: 5580, index: 344, length: 19);
    /// <summary>
    /// Two bytes at 5599; slot 346 follows at 5601.
    /// </summary>
    public static string GetString345() => Cache[345] ?? DecodeString(offset: 5599, index: 345, length: 2);
    public static string GetString346() => Cache[346] ?? DecodeString(offset: 5601, index: 346, length: 21);
    public static string GetString347() => Cache[347] ?? DecodeString(offset: 5622, index: 347, length: 17);
    public static string GetString348() => Cache[348] ?? DecodeString(offset: 5639, index: 348, length: 20);
    public static string GetString349() => Cache[349] ?? DecodeString(offset: 5659, index: 349, length: 18);
    public static string GetString350() => Cache[350] ?? DecodeString(offset: 5677, index: 350, length: 15);
    public static string GetString351() => Cache[351] ?? DecodeString(offset: 5692, index: 351, length: 19);
    public static string GetString352() => Cache[352] ?? DecodeString(offset: 5711, index: 352, length: 19);
    public static string GetString353() => Cache[353] ?? DecodeString(offset: 5730, index: 353, length: 16);
    /// <summary>
    /// Slots 354 and 355 both run 20 bytes, from 5746 and 5766, and slot 356 starts at 5786.
    /// </summary>
    public static string GetString354() => Cache[354] ?? DecodeString(offset: 5746, index: 354, length: 20);
    public static string GetString355() => Cache[355] ?? DecodeString(offset: 5766, index: 355, length: 20);
    public static string GetString356() => Cache[356] ?? DecodeString(offset: 5786, index: 356, length: 7);
    /// <summary>
    /// Two bytes at 5793 and 5794; slot 358 begins at 5795.
    /// </summary>
    public static string GetString357() => Cache[357] ?? DecodeString(offset: 5793, index: 357, length: 2);
    public static string GetString358() => Cache[358] ?? DecodeString(offset: 5795, index: 358, length: 7);
    public static string GetString359() => Cache[359] ?? DecodeString(offset: 5802, index: 359, length: 19);
    public static string GetString360() => Cache[360] ?? DecodeString(offset: 5821, index: 360, length: 23);
    public static string GetString361() => Cache[361] ?? DecodeString(offset: 5844, index: 361, length: 4);
    /// <summary>
    /// 5848 + 2 = 5850, the start of slot 363.
    /// </summary>
    public static string GetString362() => Cache[362] ?? DecodeString(offset: 5848, index: 362, length: 2);
    public static string GetString363() => Cache[363] ?? DecodeString(offset: 5850, index: 363, length: 10);
    public static string GetString364() => Cache[364] ?? DecodeString(offset: 5860, index: 364, length: 14);
    public static string GetString365() => Cache[365] ?? DecodeString(offset: 5874, index: 365, length: 4);
    public static string GetString366() => Cache[366] ?? DecodeString(offset: 5878, index: 366, length: 27);
    public static string GetString367() => Cache[367] ?? DecodeString(offset: 5905, index: 367, length: 10);
    /// <summary>
    /// Two bytes at 5915, followed by slot 369 at 5917.
    /// </summary>
    public static string GetString368() => Cache[368] ?? DecodeString(offset: 5915, index: 368, length: 2);
    public static string GetString369() => Cache[369] ?? DecodeString(offset: 5917, index: 369, length: 10);
    public static string GetString370() => Cache[370] ?? DecodeString(offset: 5927, index: 370, length: 3);
    public static string GetString371() => Cache[371] ?? DecodeString(offset: 5930, index: 371, length: 7);
    public static string GetString372() => Cache[372] ?? DecodeString(offset: 5937, index: 372, length: 15);
    public static string GetString373() => Cache[373] ?? DecodeString(offset: 5952, index: 373, length: 10);
    /// <summary>
    /// This is the last slice and the highest index. 5962 + 3 = 5965 is the smallest EncodedBytes
    /// length that every getter can read, and Cache[374] requires at least 375 slots.
    /// </summary>
    public static string GetString374() => Cache[374] ?? DecodeString(offset: 5962, index: 374, length: 3);
  }
}
