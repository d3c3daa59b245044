/*
 * Shows one mission objective as an upper-cased name whose colour and success or failure marks
 * follow a mission state. Initialize sets the name and resets to the pending look, and Refresh can
 * be called again whenever the state changes.
 */
using Mechanicus.Data.Missions;
using TMPro;
using UnityEngine;

namespace Mechanicus.ArkMechanicus.UI
{
    /// <summary>
    /// Line for the main objective of a mission: its name, and the success or failure mark once the
    /// mission is over. A pending mission shows neither mark.
    /// </summary>
    public class UIObjective : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI txtName;
        [SerializeField]
        private GameObject successMark;
        [SerializeField]
        private GameObject failureMark;
        [SerializeField]
        private Color colorPending = Color.white;
        [SerializeField]
        private Color colorSuccess = Color.green;
        [SerializeField]
        private Color colorFailure = Color.red;

        public void Initialize(Objective objective)
        {
            if (txtName != null)
            {
                // A null objective gives an empty name, but the marks and colour are still reset.
                txtName.text = objective != null ? objective.GetName().ToUpper() : string.Empty;
            }
            Refresh(MissionData.MISSION_STATE.PENDING);
        }

        public void Refresh(MissionData.MISSION_STATE state)
        {
            bool success = state == MissionData.MISSION_STATE.SUCCESS;
            bool failure = state == MissionData.MISSION_STATE.FAILED;

            if (successMark != null)
            {
                successMark.SetActive(success);
            }
            if (failureMark != null)
            {
                failureMark.SetActive(failure);
            }
            if (txtName != null)
            {
                // Any state other than SUCCESS or FAILED, not only PENDING, gets the pending
                // colour with both marks hidden.
                txtName.color = success ? colorSuccess : (failure ? colorFailure : colorPending);
            }
        }
    }
}
