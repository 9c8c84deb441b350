using System.Collections.Generic;

namespace App.HtmlView
{
    /// <summary>
    /// Keeps the radio buttons of one group name exclusive: clicking one turns the others off.
    /// </summary>
    internal class RadioGroupManager
    {
        private readonly Dictionary<string, List<I.RadioButton>> groups = new Dictionary<string, List<I.RadioButton>>();

        public void A(I.RadioButton radio)
        {
            // A radio without a group name belongs to no group.
            if (radio.GroupName == null)
            {
                return;
            }
            if (!groups.TryGetValue(radio.GroupName, out var group))
            {
                group = new List<I.RadioButton>();
                groups[radio.GroupName] = group;
            }
            group.Add(radio);
            radio.A((control) =>
            {
                if (radio.B())
                {
                    foreach (var other in group)
                    {
                        if (other != radio)
                        {
                            other.A(false);
                        }
                    }
                }
            });
        }
    }
}
