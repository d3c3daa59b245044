// Stand-in for the I2 Localization inspector attribute (I2.Loc): marks a string field as a term, optionally filtered by a category prefix.
using System;
using UnityEngine;

namespace I2.Loc
{
    [AttributeUsage(AttributeTargets.Field)]
    public class TermsPopupAttribute : PropertyAttribute
    {
        public string Filter { get; private set; }

        public TermsPopupAttribute(string filter = "")
        {
            Filter = filter;
        }
    }
}
