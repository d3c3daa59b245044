/*
 * Listeners on both fields are added once, from Awake or SetData, whichever runs first. Each end
 * of edit cleans the text, writes it into the matching name of the techpriest, raises OnRenamed
 * when it changed, and then refreshes every field from the data. That refresh is what restores the
 * old name after a rejected entry and shows the trimmed or cut name in the field. Edits made
 * before SetData are ignored.
 */
using System;
using Mechanicus.ArkMechanicus.Entities;
using TMPro;
using UnityEngine;

namespace Mechanicus.ArkMechanicus.UI
{
    /// <summary>
    /// Fields to rename a techpriest. Ending an edit writes the trimmed first or last name into the
    /// techpriest; an empty entry, or one made of spaces, puts the previous name back.
    /// </summary>
    public class UIArkMechEntityRename : MonoBehaviour
    {
        [SerializeField]
        private TMP_InputField inputFirstname;
        [SerializeField]
        private TMP_InputField inputLastname;
        [SerializeField]
        private TextMeshProUGUI txtName;
        /// <summary>
        /// Zero or less turns off the length cut.
        /// </summary>
        [SerializeField]
        private int maxLength = 24;

        public event Action<TechpriestData> OnRenamed;

        private TechpriestData techpriestData;
        /// <summary>
        /// Keeps listeners from being added twice.
        /// </summary>
        private bool listening;

        private void Awake()
        {
            Listen();
        }

        public void SetData(TechpriestData techpriestData)
        {
            // Covers SetData called on an object whose Awake has not run yet, such as one that was
            // never active.
            Listen();
            this.techpriestData = techpriestData;
            Refresh();
        }

        private void Listen()
        {
            if (listening)
            {
                return;
            }

            if (inputFirstname != null)
            {
                inputFirstname.onEndEdit.AddListener(OnEndEditFirstname);
            }
            if (inputLastname != null)
            {
                inputLastname.onEndEdit.AddListener(OnEndEditLastname);
            }
            listening = true;
        }

        private void Refresh()
        {
            if (techpriestData == null)
            {
                return;
            }

            if (inputFirstname != null)
            {
                inputFirstname.text = techpriestData.firstname;
            }
            if (inputLastname != null)
            {
                inputLastname.text = techpriestData.lastname;
            }
            if (txtName != null)
            {
                txtName.text = techpriestData.GetName();
            }
        }

        private void OnEndEditFirstname(string value)
        {
            if (techpriestData == null)
            {
                return;
            }

            string name = Clean(value);
            // Setting the same name again raises no event; the fields are only refreshed.
            if (name != null && name != techpriestData.firstname)
            {
                techpriestData.firstname = name;
                Renamed();
            }
            // Runs on rejected entries too, putting the stored name back in the field.
            Refresh();
        }

        private void OnEndEditLastname(string value)
        {
            if (techpriestData == null)
            {
                return;
            }

            string name = Clean(value);
            if (name != null && name != techpriestData.lastname)
            {
                techpriestData.lastname = name;
                // Last-name edits reach the same event, once per changed field.
                Renamed();
            }
            Refresh();
        }

        /// <summary>
        /// Passes the renamed techpriest to every subscriber.
        /// </summary>
        private void Renamed()
        {
            if (OnRenamed != null)
            {
                OnRenamed(techpriestData);
            }
        }

        /// <summary>
        /// Null for an entry that holds no name; otherwise trimmed and cut to maxLength.
        /// </summary>
        private string Clean(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return null;
            }

            // Trim first, cut, then trim again so a cut ending on a space leaves none: "Abc defg"
            // with maxLength 4 becomes "Abc " and then "Abc".
            string name = value.Trim();
            if (maxLength > 0 && name.Length > maxLength)
            {
                name = name.Substring(0, maxLength).TrimEnd();
            }
            return name;
        }
    }
}
