/*
 * Serves the indexed text entries numbered 749 to 1000, 252 in all, each through its own
 * parameterless static accessor. Every accessor reads the matching slot of the shared Cache and
 * returns it when it is not null. Otherwise it returns what ReadText gives for the same index, a
 * start and a count. The start and count pairs sit end to end from 13331 up to 20506, so each
 * entry's range depends on the entry before it. Whether ReadText writes its result back into Cache
 * is decided inside ReadText. While a slot stays null, every call of its accessor reaches ReadText
 * again.
 */
namespace App.Resources
{
	internal partial class LookupTable
	{
		#region Methoden
		/// <summary>
		/// Every accessor below has this shape: look up the Cache slot numbered like the method and
		/// fall back to ReadText only when that slot is null. In each method here, the slot index,
		/// the first ReadText argument and the number in the method name agree. If one of them
		/// drifted, the method would test one slot but ask ReadText for a different entry.
		/// </summary>
		public static string CachedText749()
		{
			// Start 13331 is the lowest in this block. Adding the count 6 gives 13337, which is
			// the start that entry 750 passes.
			return LookupTable.Cache[749] ?? LookupTable.ReadText(749, 13331, 6);
		}

		/// <summary>
		/// The right side of ?? is evaluated only when the left side is null. So once Cache[750]
		/// holds a value, ReadText is not called here and its three arguments are not evaluated.
		/// </summary>
		public static string CachedText750()
		{
			// 13337 + 17 = 13354, the start used by entry 751. The ranges meet exactly, with no
			// gap and no overlap.
			return LookupTable.Cache[750] ?? LookupTable.ReadText(750, 13337, 17);
		}

		public static string CachedText751()
		{
			return LookupTable.Cache[751] ?? LookupTable.ReadText(751, 13354, 7);
		}

		public static string CachedText752()
		{
			// Count 18 carries this range from 13361 to 13379, where entry 753 starts.
			return LookupTable.Cache[752] ?? LookupTable.ReadText(752, 13361, 18);
		}

		public static string CachedText753()
		{
			return LookupTable.Cache[753] ?? LookupTable.ReadText(753, 13379, 4);
		}

		public static string CachedText754()
		{
			return LookupTable.Cache[754] ?? LookupTable.ReadText(754, 13383, 9);
		}

		/// <summary>
		/// No start can be computed from the index alone, because the counts vary from 1 to 988.
		/// Each start is the previous entry's start plus its count.
		/// </summary>
		public static string CachedText755()
		{
			// To change a count without breaking the end-to-end layout, every later start must
			// move by the difference. For example, raising this count from 11 to 12 would move
			// entry 756 from 13403 to 13404, and every start after it up to entry 1000 by one as
			// well.
			return LookupTable.Cache[755] ?? LookupTable.ReadText(755, 13392, 11);
		}

		public static string CachedText756()
		{
			return LookupTable.Cache[756] ?? LookupTable.ReadText(756, 13403, 13);
		}

		public static string CachedText757()
		{
			return LookupTable.Cache[757] ?? LookupTable.ReadText(757, 13416, 11);
		}

		public static string CachedText758()
		{
			return LookupTable.Cache[758] ?? LookupTable.ReadText(758, 13427, 5);
		}

		public static string CachedText759()
		{
			return LookupTable.Cache[759] ?? LookupTable.ReadText(759, 13432, 17);
		}

		public static string CachedText760()
		{
			return LookupTable.Cache[760] ?? LookupTable.ReadText(760, 13449, 7);
		}

		public static string CachedText761()
		{
			return LookupTable.Cache[761] ?? LookupTable.ReadText(761, 13456, 6);
		}

		public static string CachedText762()
		{
			return LookupTable.Cache[762] ?? LookupTable.ReadText(762, 13462, 18);
		}

		/// <summary>
		/// A count of 1 is the smallest in this block. The range covers only position 13480, and
		/// entry 764 starts at 13481.
		/// </summary>
		public static string CachedText763()
		{
			return LookupTable.Cache[763] ?? LookupTable.ReadText(763, 13480, 1);
		}

		public static string CachedText764()
		{
			return LookupTable.Cache[764] ?? LookupTable.ReadText(764, 13481, 5);
		}

		public static string CachedText765()
		{
			return LookupTable.Cache[765] ?? LookupTable.ReadText(765, 13486, 13);
		}

		public static string CachedText766()
		{
			return LookupTable.Cache[766] ?? LookupTable.ReadText(766, 13499, 12);
		}

		public static string CachedText767()
		{
			return LookupTable.Cache[767] ?? LookupTable.ReadText(767, 13511, 6);
		}

		public static string CachedText768()
		{
			// 13517 + 46 = 13563, the start of entry 769.
			return LookupTable.Cache[768] ?? LookupTable.ReadText(768, 13517, 46);
		}

		public static string CachedText769()
		{
			return LookupTable.Cache[769] ?? LookupTable.ReadText(769, 13563, 9);
		}

		public static string CachedText770()
		{
			// Entries 770 and 771 are short neighbours: 13572 + 2 = 13574 for entry 771, then
			// 13574 + 3 = 13577 for entry 772.
			return LookupTable.Cache[770] ?? LookupTable.ReadText(770, 13572, 2);
		}

		public static string CachedText771()
		{
			return LookupTable.Cache[771] ?? LookupTable.ReadText(771, 13574, 3);
		}

		public static string CachedText772()
		{
			return LookupTable.Cache[772] ?? LookupTable.ReadText(772, 13577, 6);
		}

		public static string CachedText773()
		{
			return LookupTable.Cache[773] ?? LookupTable.ReadText(773, 13583, 9);
		}

		public static string CachedText774()
		{
			// 13592 + 249 = 13841, which is where entry 775 begins. A count this large means a
			// change to it shifts every start from entry 775 to entry 1000.
			return LookupTable.Cache[774] ?? LookupTable.ReadText(774, 13592, 249);
		}

		public static string CachedText775()
		{
			return LookupTable.Cache[775] ?? LookupTable.ReadText(775, 13841, 19);
		}

		public static string CachedText776()
		{
			return LookupTable.Cache[776] ?? LookupTable.ReadText(776, 13860, 16);
		}

		public static string CachedText777()
		{
			return LookupTable.Cache[777] ?? LookupTable.ReadText(777, 13876, 25);
		}

		public static string CachedText778()
		{
			return LookupTable.Cache[778] ?? LookupTable.ReadText(778, 13901, 28);
		}

		public static string CachedText779()
		{
			return LookupTable.Cache[779] ?? LookupTable.ReadText(779, 13929, 21);
		}

		public static string CachedText780()
		{
			return LookupTable.Cache[780] ?? LookupTable.ReadText(780, 13950, 12);
		}

		public static string CachedText781()
		{
			return LookupTable.Cache[781] ?? LookupTable.ReadText(781, 13962, 26);
		}

		public static string CachedText782()
		{
			// 13988 + 51 = 14039, the start of entry 783. It is the first of a run of larger
			// counts (51, 43, 41, 32, 59) through entry 786.
			return LookupTable.Cache[782] ?? LookupTable.ReadText(782, 13988, 51);
		}

		public static string CachedText783()
		{
			return LookupTable.Cache[783] ?? LookupTable.ReadText(783, 14039, 43);
		}

		public static string CachedText784()
		{
			return LookupTable.Cache[784] ?? LookupTable.ReadText(784, 14082, 41);
		}

		public static string CachedText785()
		{
			return LookupTable.Cache[785] ?? LookupTable.ReadText(785, 14123, 32);
		}

		public static string CachedText786()
		{
			return LookupTable.Cache[786] ?? LookupTable.ReadText(786, 14155, 59);
		}

		public static string CachedText787()
		{
			return LookupTable.Cache[787] ?? LookupTable.ReadText(787, 14214, 37);
		}

		public static string CachedText788()
		{
			return LookupTable.Cache[788] ?? LookupTable.ReadText(788, 14251, 12);
		}

		public static string CachedText789()
		{
			return LookupTable.Cache[789] ?? LookupTable.ReadText(789, 14263, 22);
		}

		public static string CachedText790()
		{
			return LookupTable.Cache[790] ?? LookupTable.ReadText(790, 14285, 16);
		}

		public static string CachedText791()
		{
			return LookupTable.Cache[791] ?? LookupTable.ReadText(791, 14301, 35);
		}

		public static string CachedText792()
		{
			return LookupTable.Cache[792] ?? LookupTable.ReadText(792, 14336, 26);
		}

		public static string CachedText793()
		{
			return LookupTable.Cache[793] ?? LookupTable.ReadText(793, 14362, 19);
		}

		public static string CachedText794()
		{
			return LookupTable.Cache[794] ?? LookupTable.ReadText(794, 14381, 52);
		}

		public static string CachedText795()
		{
			// Count 65 takes this range from 14433 to 14498, where entry 796 starts.
			return LookupTable.Cache[795] ?? LookupTable.ReadText(795, 14433, 65);
		}

		public static string CachedText796()
		{
			return LookupTable.Cache[796] ?? LookupTable.ReadText(796, 14498, 40);
		}

		public static string CachedText797()
		{
			return LookupTable.Cache[797] ?? LookupTable.ReadText(797, 14538, 67);
		}

		public static string CachedText798()
		{
			return LookupTable.Cache[798] ?? LookupTable.ReadText(798, 14605, 42);
		}

		public static string CachedText799()
		{
			return LookupTable.Cache[799] ?? LookupTable.ReadText(799, 14647, 69);
		}

		/// <summary>
		/// Index 800 gets no special treatment. It starts at 14716, exactly where entry 799 ended
		/// (14647 + 69).
		/// </summary>
		public static string CachedText800()
		{
			return LookupTable.Cache[800] ?? LookupTable.ReadText(800, 14716, 25);
		}

		public static string CachedText801()
		{
			return LookupTable.Cache[801] ?? LookupTable.ReadText(801, 14741, 52);
		}

		public static string CachedText802()
		{
			return LookupTable.Cache[802] ?? LookupTable.ReadText(802, 14793, 43);
		}

		public static string CachedText803()
		{
			return LookupTable.Cache[803] ?? LookupTable.ReadText(803, 14836, 23);
		}

		public static string CachedText804()
		{
			return LookupTable.Cache[804] ?? LookupTable.ReadText(804, 14859, 50);
		}

		public static string CachedText805()
		{
			return LookupTable.Cache[805] ?? LookupTable.ReadText(805, 14909, 19);
		}

		public static string CachedText806()
		{
			// 14928 + 91 = 15019, the start of entry 807.
			return LookupTable.Cache[806] ?? LookupTable.ReadText(806, 14928, 91);
		}

		public static string CachedText807()
		{
			return LookupTable.Cache[807] ?? LookupTable.ReadText(807, 15019, 72);
		}

		public static string CachedText808()
		{
			return LookupTable.Cache[808] ?? LookupTable.ReadText(808, 15091, 61);
		}

		public static string CachedText809()
		{
			return LookupTable.Cache[809] ?? LookupTable.ReadText(809, 15152, 28);
		}

		public static string CachedText810()
		{
			return LookupTable.Cache[810] ?? LookupTable.ReadText(810, 15180, 55);
		}

		public static string CachedText811()
		{
			return LookupTable.Cache[811] ?? LookupTable.ReadText(811, 15235, 28);
		}

		public static string CachedText812()
		{
			return LookupTable.Cache[812] ?? LookupTable.ReadText(812, 15263, 39);
		}

		public static string CachedText813()
		{
			return LookupTable.Cache[813] ?? LookupTable.ReadText(813, 15302, 47);
		}

		public static string CachedText814()
		{
			return LookupTable.Cache[814] ?? LookupTable.ReadText(814, 15349, 27);
		}

		public static string CachedText815()
		{
			return LookupTable.Cache[815] ?? LookupTable.ReadText(815, 15376, 26);
		}

		public static string CachedText816()
		{
			// A short count of 6 follows several longer ones. 15402 + 6 = 15408 is where entry 817
			// picks up.
			return LookupTable.Cache[816] ?? LookupTable.ReadText(816, 15402, 6);
		}

		public static string CachedText817()
		{
			return LookupTable.Cache[817] ?? LookupTable.ReadText(817, 15408, 22);
		}

		public static string CachedText818()
		{
			return LookupTable.Cache[818] ?? LookupTable.ReadText(818, 15430, 26);
		}

		public static string CachedText819()
		{
			return LookupTable.Cache[819] ?? LookupTable.ReadText(819, 15456, 37);
		}

		public static string CachedText820()
		{
			return LookupTable.Cache[820] ?? LookupTable.ReadText(820, 15493, 40);
		}

		public static string CachedText821()
		{
			return LookupTable.Cache[821] ?? LookupTable.ReadText(821, 15533, 24);
		}

		public static string CachedText822()
		{
			return LookupTable.Cache[822] ?? LookupTable.ReadText(822, 15557, 47);
		}

		/// <summary>
		/// Count 2: 15604 + 2 = 15606 is the start of entry 824.
		/// </summary>
		public static string CachedText823()
		{
			return LookupTable.Cache[823] ?? LookupTable.ReadText(823, 15604, 2);
		}

		public static string CachedText824()
		{
			return LookupTable.Cache[824] ?? LookupTable.ReadText(824, 15606, 10);
		}

		public static string CachedText825()
		{
			return LookupTable.Cache[825] ?? LookupTable.ReadText(825, 15616, 4);
		}

		public static string CachedText826()
		{
			return LookupTable.Cache[826] ?? LookupTable.ReadText(826, 15620, 5);
		}

		public static string CachedText827()
		{
			return LookupTable.Cache[827] ?? LookupTable.ReadText(827, 15625, 7);
		}

		public static string CachedText828()
		{
			return LookupTable.Cache[828] ?? LookupTable.ReadText(828, 15632, 20);
		}

		public static string CachedText829()
		{
			// Count 104 spans 15652 up to 15756, where entry 830 starts.
			return LookupTable.Cache[829] ?? LookupTable.ReadText(829, 15652, 104);
		}

		public static string CachedText830()
		{
			return LookupTable.Cache[830] ?? LookupTable.ReadText(830, 15756, 11);
		}

		public static string CachedText831()
		{
			return LookupTable.Cache[831] ?? LookupTable.ReadText(831, 15767, 6);
		}

		public static string CachedText832()
		{
			return LookupTable.Cache[832] ?? LookupTable.ReadText(832, 15773, 10);
		}

		public static string CachedText833()
		{
			return LookupTable.Cache[833] ?? LookupTable.ReadText(833, 15783, 11);
		}

		public static string CachedText834()
		{
			return LookupTable.Cache[834] ?? LookupTable.ReadText(834, 15794, 14);
		}

		public static string CachedText835()
		{
			return LookupTable.Cache[835] ?? LookupTable.ReadText(835, 15808, 16);
		}

		public static string CachedText836()
		{
			return LookupTable.Cache[836] ?? LookupTable.ReadText(836, 15824, 17);
		}

		public static string CachedText837()
		{
			// A count of 3 moves the next start from 15841 to 15844.
			return LookupTable.Cache[837] ?? LookupTable.ReadText(837, 15841, 3);
		}

		public static string CachedText838()
		{
			return LookupTable.Cache[838] ?? LookupTable.ReadText(838, 15844, 23);
		}

		public static string CachedText839()
		{
			return LookupTable.Cache[839] ?? LookupTable.ReadText(839, 15867, 24);
		}

		public static string CachedText840()
		{
			return LookupTable.Cache[840] ?? LookupTable.ReadText(840, 15891, 19);
		}

		public static string CachedText841()
		{
			return LookupTable.Cache[841] ?? LookupTable.ReadText(841, 15910, 31);
		}

		public static string CachedText842()
		{
			return LookupTable.Cache[842] ?? LookupTable.ReadText(842, 15941, 22);
		}

		public static string CachedText843()
		{
			return LookupTable.Cache[843] ?? LookupTable.ReadText(843, 15963, 32);
		}

		public static string CachedText844()
		{
			return LookupTable.Cache[844] ?? LookupTable.ReadText(844, 15995, 14);
		}

		public static string CachedText845()
		{
			return LookupTable.Cache[845] ?? LookupTable.ReadText(845, 16009, 29);
		}

		public static string CachedText846()
		{
			return LookupTable.Cache[846] ?? LookupTable.ReadText(846, 16038, 16);
		}

		public static string CachedText847()
		{
			return LookupTable.Cache[847] ?? LookupTable.ReadText(847, 16054, 9);
		}

		public static string CachedText848()
		{
			return LookupTable.Cache[848] ?? LookupTable.ReadText(848, 16063, 49);
		}

		public static string CachedText849()
		{
			return LookupTable.Cache[849] ?? LookupTable.ReadText(849, 16112, 46);
		}

		/// <summary>
		/// If Cache[850] already holds a non-null value, this method returns it even if it differs
		/// from what ReadText would produce for 16158 and 7. The cached slot always wins.
		/// </summary>
		public static string CachedText850()
		{
			return LookupTable.Cache[850] ?? LookupTable.ReadText(850, 16158, 7);
		}

		public static string CachedText851()
		{
			return LookupTable.Cache[851] ?? LookupTable.ReadText(851, 16165, 13);
		}

		public static string CachedText852()
		{
			return LookupTable.Cache[852] ?? LookupTable.ReadText(852, 16178, 20);
		}

		public static string CachedText853()
		{
			return LookupTable.Cache[853] ?? LookupTable.ReadText(853, 16198, 4);
		}

		public static string CachedText854()
		{
			return LookupTable.Cache[854] ?? LookupTable.ReadText(854, 16202, 7);
		}

		public static string CachedText855()
		{
			return LookupTable.Cache[855] ?? LookupTable.ReadText(855, 16209, 12);
		}

		public static string CachedText856()
		{
			return LookupTable.Cache[856] ?? LookupTable.ReadText(856, 16221, 8);
		}

		public static string CachedText857()
		{
			return LookupTable.Cache[857] ?? LookupTable.ReadText(857, 16229, 6);
		}

		public static string CachedText858()
		{
			return LookupTable.Cache[858] ?? LookupTable.ReadText(858, 16235, 10);
		}

		public static string CachedText859()
		{
			return LookupTable.Cache[859] ?? LookupTable.ReadText(859, 16245, 18);
		}

		public static string CachedText860()
		{
			// 16263 + 9 = 16272, the start of entry 861.
			return LookupTable.Cache[860] ?? LookupTable.ReadText(860, 16263, 9);
		}

		public static string CachedText861()
		{
			return LookupTable.Cache[861] ?? LookupTable.ReadText(861, 16272, 11);
		}

		public static string CachedText862()
		{
			return LookupTable.Cache[862] ?? LookupTable.ReadText(862, 16283, 10);
		}

		public static string CachedText863()
		{
			return LookupTable.Cache[863] ?? LookupTable.ReadText(863, 16293, 18);
		}

		public static string CachedText864()
		{
			return LookupTable.Cache[864] ?? LookupTable.ReadText(864, 16311, 13);
		}

		public static string CachedText865()
		{
			return LookupTable.Cache[865] ?? LookupTable.ReadText(865, 16324, 21);
		}

		public static string CachedText866()
		{
			return LookupTable.Cache[866] ?? LookupTable.ReadText(866, 16345, 8);
		}

		public static string CachedText867()
		{
			return LookupTable.Cache[867] ?? LookupTable.ReadText(867, 16353, 18);
		}

		public static string CachedText868()
		{
			return LookupTable.Cache[868] ?? LookupTable.ReadText(868, 16371, 19);
		}

		public static string CachedText869()
		{
			return LookupTable.Cache[869] ?? LookupTable.ReadText(869, 16390, 16);
		}

		public static string CachedText870()
		{
			return LookupTable.Cache[870] ?? LookupTable.ReadText(870, 16406, 14);
		}

		public static string CachedText871()
		{
			return LookupTable.Cache[871] ?? LookupTable.ReadText(871, 16420, 11);
		}

		public static string CachedText872()
		{
			return LookupTable.Cache[872] ?? LookupTable.ReadText(872, 16431, 20);
		}

		public static string CachedText873()
		{
			return LookupTable.Cache[873] ?? LookupTable.ReadText(873, 16451, 14);
		}

		public static string CachedText874()
		{
			// 16465 + 6 = 16471, the start used by entry 875.
			return LookupTable.Cache[874] ?? LookupTable.ReadText(874, 16465, 6);
		}

		public static string CachedText875()
		{
			return LookupTable.Cache[875] ?? LookupTable.ReadText(875, 16471, 20);
		}

		public static string CachedText876()
		{
			return LookupTable.Cache[876] ?? LookupTable.ReadText(876, 16491, 11);
		}

		public static string CachedText877()
		{
			return LookupTable.Cache[877] ?? LookupTable.ReadText(877, 16502, 29);
		}

		public static string CachedText878()
		{
			return LookupTable.Cache[878] ?? LookupTable.ReadText(878, 16531, 6);
		}

		public static string CachedText879()
		{
			return LookupTable.Cache[879] ?? LookupTable.ReadText(879, 16537, 15);
		}

		public static string CachedText880()
		{
			return LookupTable.Cache[880] ?? LookupTable.ReadText(880, 16552, 11);
		}

		public static string CachedText881()
		{
			return LookupTable.Cache[881] ?? LookupTable.ReadText(881, 16563, 38);
		}

		public static string CachedText882()
		{
			return LookupTable.Cache[882] ?? LookupTable.ReadText(882, 16601, 26);
		}

		public static string CachedText883()
		{
			return LookupTable.Cache[883] ?? LookupTable.ReadText(883, 16627, 21);
		}

		public static string CachedText884()
		{
			// Count 3 at 16648 is followed directly by entry 885 at 16651.
			return LookupTable.Cache[884] ?? LookupTable.ReadText(884, 16648, 3);
		}

		public static string CachedText885()
		{
			// 16651 + 90 = 16741, the start of entry 886.
			return LookupTable.Cache[885] ?? LookupTable.ReadText(885, 16651, 90);
		}

		public static string CachedText886()
		{
			return LookupTable.Cache[886] ?? LookupTable.ReadText(886, 16741, 13);
		}

		public static string CachedText887()
		{
			return LookupTable.Cache[887] ?? LookupTable.ReadText(887, 16754, 24);
		}

		public static string CachedText888()
		{
			return LookupTable.Cache[888] ?? LookupTable.ReadText(888, 16778, 20);
		}

		public static string CachedText889()
		{
			return LookupTable.Cache[889] ?? LookupTable.ReadText(889, 16798, 9);
		}

		public static string CachedText890()
		{
			return LookupTable.Cache[890] ?? LookupTable.ReadText(890, 16807, 16);
		}

		public static string CachedText891()
		{
			return LookupTable.Cache[891] ?? LookupTable.ReadText(891, 16823, 4);
		}

		public static string CachedText892()
		{
			return LookupTable.Cache[892] ?? LookupTable.ReadText(892, 16827, 10);
		}

		public static string CachedText893()
		{
			// 16837 + 60 = 16897, where entry 894 begins with a count of only 3.
			return LookupTable.Cache[893] ?? LookupTable.ReadText(893, 16837, 60);
		}

		public static string CachedText894()
		{
			return LookupTable.Cache[894] ?? LookupTable.ReadText(894, 16897, 3);
		}

		public static string CachedText895()
		{
			return LookupTable.Cache[895] ?? LookupTable.ReadText(895, 16900, 16);
		}

		public static string CachedText896()
		{
			return LookupTable.Cache[896] ?? LookupTable.ReadText(896, 16916, 46);
		}

		public static string CachedText897()
		{
			return LookupTable.Cache[897] ?? LookupTable.ReadText(897, 16962, 22);
		}

		public static string CachedText898()
		{
			return LookupTable.Cache[898] ?? LookupTable.ReadText(898, 16984, 10);
		}

		public static string CachedText899()
		{
			return LookupTable.Cache[899] ?? LookupTable.ReadText(899, 16994, 16);
		}

		public static string CachedText900()
		{
			// 17010 + 152 = 17162, the start of entry 901.
			return LookupTable.Cache[900] ?? LookupTable.ReadText(900, 17010, 152);
		}

		public static string CachedText901()
		{
			return LookupTable.Cache[901] ?? LookupTable.ReadText(901, 17162, 6);
		}

		public static string CachedText902()
		{
			return LookupTable.Cache[902] ?? LookupTable.ReadText(902, 17168, 7);
		}

		public static string CachedText903()
		{
			return LookupTable.Cache[903] ?? LookupTable.ReadText(903, 17175, 12);
		}

		public static string CachedText904()
		{
			return LookupTable.Cache[904] ?? LookupTable.ReadText(904, 17187, 6);
		}

		public static string CachedText905()
		{
			return LookupTable.Cache[905] ?? LookupTable.ReadText(905, 17193, 12);
		}

		public static string CachedText906()
		{
			return LookupTable.Cache[906] ?? LookupTable.ReadText(906, 17205, 14);
		}

		public static string CachedText907()
		{
			return LookupTable.Cache[907] ?? LookupTable.ReadText(907, 17219, 11);
		}

		public static string CachedText908()
		{
			return LookupTable.Cache[908] ?? LookupTable.ReadText(908, 17230, 9);
		}

		public static string CachedText909()
		{
			return LookupTable.Cache[909] ?? LookupTable.ReadText(909, 17239, 11);
		}

		public static string CachedText910()
		{
			return LookupTable.Cache[910] ?? LookupTable.ReadText(910, 17250, 10);
		}

		public static string CachedText911()
		{
			return LookupTable.Cache[911] ?? LookupTable.ReadText(911, 17260, 11);
		}

		public static string CachedText912()
		{
			return LookupTable.Cache[912] ?? LookupTable.ReadText(912, 17271, 15);
		}

		public static string CachedText913()
		{
			return LookupTable.Cache[913] ?? LookupTable.ReadText(913, 17286, 48);
		}

		public static string CachedText914()
		{
			// Two large counts come back to back. 17334 + 100 = 17434 is the start of entry 915.
			return LookupTable.Cache[914] ?? LookupTable.ReadText(914, 17334, 100);
		}

		public static string CachedText915()
		{
			// 17434 + 116 = 17550, the start of entry 916.
			return LookupTable.Cache[915] ?? LookupTable.ReadText(915, 17434, 116);
		}

		public static string CachedText916()
		{
			return LookupTable.Cache[916] ?? LookupTable.ReadText(916, 17550, 5);
		}

		public static string CachedText917()
		{
			return LookupTable.Cache[917] ?? LookupTable.ReadText(917, 17555, 34);
		}

		public static string CachedText918()
		{
			return LookupTable.Cache[918] ?? LookupTable.ReadText(918, 17589, 12);
		}

		public static string CachedText919()
		{
			// Entries 919 and 920 share the count 20 but start at 17601 and 17621. Equal counts
			// therefore never mean equal ranges; only the start separates them.
			return LookupTable.Cache[919] ?? LookupTable.ReadText(919, 17601, 20);
		}

		public static string CachedText920()
		{
			return LookupTable.Cache[920] ?? LookupTable.ReadText(920, 17621, 20);
		}

		public static string CachedText921()
		{
			return LookupTable.Cache[921] ?? LookupTable.ReadText(921, 17641, 7);
		}

		public static string CachedText922()
		{
			return LookupTable.Cache[922] ?? LookupTable.ReadText(922, 17648, 5);
		}

		public static string CachedText923()
		{
			return LookupTable.Cache[923] ?? LookupTable.ReadText(923, 17653, 15);
		}

		public static string CachedText924()
		{
			return LookupTable.Cache[924] ?? LookupTable.ReadText(924, 17668, 7);
		}

		public static string CachedText925()
		{
			return LookupTable.Cache[925] ?? LookupTable.ReadText(925, 17675, 5);
		}

		public static string CachedText926()
		{
			return LookupTable.Cache[926] ?? LookupTable.ReadText(926, 17680, 10);
		}

		public static string CachedText927()
		{
			return LookupTable.Cache[927] ?? LookupTable.ReadText(927, 17690, 12);
		}

		public static string CachedText928()
		{
			// Count 450 is the second largest in this block. 17702 + 450 = 18152, the start of
			// entry 929.
			return LookupTable.Cache[928] ?? LookupTable.ReadText(928, 17702, 450);
		}

		public static string CachedText929()
		{
			return LookupTable.Cache[929] ?? LookupTable.ReadText(929, 18152, 16);
		}

		public static string CachedText930()
		{
			return LookupTable.Cache[930] ?? LookupTable.ReadText(930, 18168, 11);
		}

		public static string CachedText931()
		{
			// Entries 931 and 932 both use count 6, at 18179 and 18185. Entry 933 follows at
			// 18191.
			return LookupTable.Cache[931] ?? LookupTable.ReadText(931, 18179, 6);
		}

		public static string CachedText932()
		{
			return LookupTable.Cache[932] ?? LookupTable.ReadText(932, 18185, 6);
		}

		public static string CachedText933()
		{
			return LookupTable.Cache[933] ?? LookupTable.ReadText(933, 18191, 11);
		}

		public static string CachedText934()
		{
			return LookupTable.Cache[934] ?? LookupTable.ReadText(934, 18202, 35);
		}

		public static string CachedText935()
		{
			return LookupTable.Cache[935] ?? LookupTable.ReadText(935, 18237, 24);
		}

		public static string CachedText936()
		{
			return LookupTable.Cache[936] ?? LookupTable.ReadText(936, 18261, 11);
		}

		public static string CachedText937()
		{
			return LookupTable.Cache[937] ?? LookupTable.ReadText(937, 18272, 15);
		}

		public static string CachedText938()
		{
			return LookupTable.Cache[938] ?? LookupTable.ReadText(938, 18287, 12);
		}

		public static string CachedText939()
		{
			return LookupTable.Cache[939] ?? LookupTable.ReadText(939, 18299, 14);
		}

		public static string CachedText940()
		{
			return LookupTable.Cache[940] ?? LookupTable.ReadText(940, 18313, 4);
		}

		public static string CachedText941()
		{
			return LookupTable.Cache[941] ?? LookupTable.ReadText(941, 18317, 16);
		}

		public static string CachedText942()
		{
			return LookupTable.Cache[942] ?? LookupTable.ReadText(942, 18333, 22);
		}

		public static string CachedText943()
		{
			return LookupTable.Cache[943] ?? LookupTable.ReadText(943, 18355, 8);
		}

		public static string CachedText944()
		{
			// 18363 + 95 = 18458, the start of entry 945.
			return LookupTable.Cache[944] ?? LookupTable.ReadText(944, 18363, 95);
		}

		public static string CachedText945()
		{
			return LookupTable.Cache[945] ?? LookupTable.ReadText(945, 18458, 54);
		}

		public static string CachedText946()
		{
			return LookupTable.Cache[946] ?? LookupTable.ReadText(946, 18512, 52);
		}

		public static string CachedText947()
		{
			// The count 95 appears a second time here, starting at 18564 and ending at 18659,
			// where entry 948 starts.
			return LookupTable.Cache[947] ?? LookupTable.ReadText(947, 18564, 95);
		}

		public static string CachedText948()
		{
			return LookupTable.Cache[948] ?? LookupTable.ReadText(948, 18659, 24);
		}

		public static string CachedText949()
		{
			return LookupTable.Cache[949] ?? LookupTable.ReadText(949, 18683, 29);
		}

		public static string CachedText950()
		{
			// 18712 + 3 = 18715 for entry 951. Entry 952 repeats the count 3 from 18724.
			return LookupTable.Cache[950] ?? LookupTable.ReadText(950, 18712, 3);
		}

		public static string CachedText951()
		{
			return LookupTable.Cache[951] ?? LookupTable.ReadText(951, 18715, 9);
		}

		public static string CachedText952()
		{
			return LookupTable.Cache[952] ?? LookupTable.ReadText(952, 18724, 3);
		}

		public static string CachedText953()
		{
			return LookupTable.Cache[953] ?? LookupTable.ReadText(953, 18727, 20);
		}

		public static string CachedText954()
		{
			return LookupTable.Cache[954] ?? LookupTable.ReadText(954, 18747, 44);
		}

		public static string CachedText955()
		{
			return LookupTable.Cache[955] ?? LookupTable.ReadText(955, 18791, 14);
		}

		public static string CachedText956()
		{
			return LookupTable.Cache[956] ?? LookupTable.ReadText(956, 18805, 11);
		}

		public static string CachedText957()
		{
			return LookupTable.Cache[957] ?? LookupTable.ReadText(957, 18816, 12);
		}

		public static string CachedText958()
		{
			return LookupTable.Cache[958] ?? LookupTable.ReadText(958, 18828, 27);
		}

		public static string CachedText959()
		{
			return LookupTable.Cache[959] ?? LookupTable.ReadText(959, 18855, 15);
		}

		public static string CachedText960()
		{
			return LookupTable.Cache[960] ?? LookupTable.ReadText(960, 18870, 7);
		}

		public static string CachedText961()
		{
			return LookupTable.Cache[961] ?? LookupTable.ReadText(961, 18877, 6);
		}

		public static string CachedText962()
		{
			return LookupTable.Cache[962] ?? LookupTable.ReadText(962, 18883, 14);
		}

		public static string CachedText963()
		{
			// 18897 + 46 = 18943, the start of entry 964.
			return LookupTable.Cache[963] ?? LookupTable.ReadText(963, 18897, 46);
		}

		public static string CachedText964()
		{
			return LookupTable.Cache[964] ?? LookupTable.ReadText(964, 18943, 11);
		}

		public static string CachedText965()
		{
			return LookupTable.Cache[965] ?? LookupTable.ReadText(965, 18954, 36);
		}

		public static string CachedText966()
		{
			return LookupTable.Cache[966] ?? LookupTable.ReadText(966, 18990, 5);
		}

		public static string CachedText967()
		{
			return LookupTable.Cache[967] ?? LookupTable.ReadText(967, 18995, 29);
		}

		public static string CachedText968()
		{
			return LookupTable.Cache[968] ?? LookupTable.ReadText(968, 19024, 10);
		}

		public static string CachedText969()
		{
			return LookupTable.Cache[969] ?? LookupTable.ReadText(969, 19034, 11);
		}

		public static string CachedText970()
		{
			return LookupTable.Cache[970] ?? LookupTable.ReadText(970, 19045, 42);
		}

		public static string CachedText971()
		{
			return LookupTable.Cache[971] ?? LookupTable.ReadText(971, 19087, 5);
		}

		public static string CachedText972()
		{
			return LookupTable.Cache[972] ?? LookupTable.ReadText(972, 19092, 18);
		}

		public static string CachedText973()
		{
			return LookupTable.Cache[973] ?? LookupTable.ReadText(973, 19110, 14);
		}

		public static string CachedText974()
		{
			// Count 988 is the largest in the block, nearly 14 percent of the 7175 positions
			// covered from 13331 to 20506. 19124 + 988 = 20112, the start of entry 975.
			return LookupTable.Cache[974] ?? LookupTable.ReadText(974, 19124, 988);
		}

		public static string CachedText975()
		{
			return LookupTable.Cache[975] ?? LookupTable.ReadText(975, 20112, 9);
		}

		public static string CachedText976()
		{
			return LookupTable.Cache[976] ?? LookupTable.ReadText(976, 20121, 3);
		}

		public static string CachedText977()
		{
			return LookupTable.Cache[977] ?? LookupTable.ReadText(977, 20124, 9);
		}

		public static string CachedText978()
		{
			return LookupTable.Cache[978] ?? LookupTable.ReadText(978, 20133, 8);
		}

		public static string CachedText979()
		{
			return LookupTable.Cache[979] ?? LookupTable.ReadText(979, 20141, 11);
		}

		public static string CachedText980()
		{
			return LookupTable.Cache[980] ?? LookupTable.ReadText(980, 20152, 17);
		}

		public static string CachedText981()
		{
			return LookupTable.Cache[981] ?? LookupTable.ReadText(981, 20169, 26);
		}

		public static string CachedText982()
		{
			// 20195 + 61 = 20256, the start of entry 983.
			return LookupTable.Cache[982] ?? LookupTable.ReadText(982, 20195, 61);
		}

		public static string CachedText983()
		{
			return LookupTable.Cache[983] ?? LookupTable.ReadText(983, 20256, 15);
		}

		public static string CachedText984()
		{
			return LookupTable.Cache[984] ?? LookupTable.ReadText(984, 20271, 20);
		}

		public static string CachedText985()
		{
			// Entries 985, 986 and 987 each use count 3, at 20291, 20294 and 20297. Entry 988 then
			// starts at 20300.
			return LookupTable.Cache[985] ?? LookupTable.ReadText(985, 20291, 3);
		}

		public static string CachedText986()
		{
			return LookupTable.Cache[986] ?? LookupTable.ReadText(986, 20294, 3);
		}

		public static string CachedText987()
		{
			return LookupTable.Cache[987] ?? LookupTable.ReadText(987, 20297, 3);
		}

		public static string CachedText988()
		{
			return LookupTable.Cache[988] ?? LookupTable.ReadText(988, 20300, 4);
		}

		public static string CachedText989()
		{
			return LookupTable.Cache[989] ?? LookupTable.ReadText(989, 20304, 25);
		}

		public static string CachedText990()
		{
			return LookupTable.Cache[990] ?? LookupTable.ReadText(990, 20329, 19);
		}

		public static string CachedText991()
		{
			return LookupTable.Cache[991] ?? LookupTable.ReadText(991, 20348, 30);
		}

		public static string CachedText992()
		{
			return LookupTable.Cache[992] ?? LookupTable.ReadText(992, 20378, 14);
		}

		public static string CachedText993()
		{
			return LookupTable.Cache[993] ?? LookupTable.ReadText(993, 20392, 8);
		}

		public static string CachedText994()
		{
			return LookupTable.Cache[994] ?? LookupTable.ReadText(994, 20400, 6);
		}

		public static string CachedText995()
		{
			return LookupTable.Cache[995] ?? LookupTable.ReadText(995, 20406, 9);
		}

		public static string CachedText996()
		{
			return LookupTable.Cache[996] ?? LookupTable.ReadText(996, 20415, 6);
		}

		public static string CachedText997()
		{
			// 20421 + 32 = 20453, the start of entry 998.
			return LookupTable.Cache[997] ?? LookupTable.ReadText(997, 20421, 32);
		}

		public static string CachedText998()
		{
			return LookupTable.Cache[998] ?? LookupTable.ReadText(998, 20453, 30);
		}

		public static string CachedText999()
		{
			return LookupTable.Cache[999] ?? LookupTable.ReadText(999, 20483, 14);
		}

		/// <summary>
		/// Entry 1000 closes the block, and its slot is read just like every other one.
		/// </summary>
		public static string CachedText1000()
		{
			// 20497 + 9 = 20506, the end of the range covered here. That range is 7175 positions,
			// matching the sum of all 252 counts.
			return LookupTable.Cache[1000] ?? LookupTable.ReadText(1000, 20497, 9);
		}
		#endregion
	}
}
