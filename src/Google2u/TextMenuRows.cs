/*
 * The private TextMenu constructor fills Rows from the Google2u/TextMenu resource list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
    public sealed partial class TextMenu
    {
        private TextMenu()
        {
            Rows = Resources.Load<List<TextMenuRow>>("Google2u/TextMenu");
        }
    }
}
