/*
 * Declares an empty class in the UI namespace with no members.
 */
using UnityEngine;

using DORVOZA.Common;
using DORVOZA.CCHalf.Util;
using DORVOZA.CCHalf.Model;
using DORVOZA.CCHalf.Controller;

namespace DORVOZA.CCHalf.UI
{
    class CSUICanvassMsgBox
    {
    }
}
