/*
 * The private TextInfo constructor fills Rows from the Google2u/TextInfo resource list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
    public sealed partial class TextInfo
    {
        private TextInfo()
        {
            Rows = Resources.Load<List<TextInfoRow>>("Google2u/TextInfo");
        }
    }
}
