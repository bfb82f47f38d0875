using System;
using UnityEngine;

namespace DORVOZA.Common
{
    /// <summary>
    /// A user that can be shown in a selection list: name, sex and head icon.
    /// </summary>
    public interface ISelectableOnUI
    {
        string name { get; }
        SexType sex { get; }
        void GetIcon(Action<Sprite> callback);
    }
}
