/*
 * Runs an in-game bug-report dialog. Open starts a coroutine that blocks input, fills the message
 * box, captures a screenshot and only then shows the panel with the game paused. SendReport keeps
 * the typed text and copies the current save into a separate report slot. It then hands the
 * screenshot, the log files and that save folder to Report.Send, whose callbacks reveal a success
 * or fail panel. Close deletes the report save, restores input and sets the time scale back to 1.
 */
using ZenveVik.Inputs;
using ZenveVik.Log;
using ZenveVik.Platform;
using Mechanicus.Saves;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;

// -------------------------------------------------------------------------
namespace Mechanicus.ArkMechanicus.Libraries
{
    public class UIReportBug : MonoBehaviour
    {
        /// <summary>
        /// Slot given to SaveState.Create and SaveUtils.GetProfilePath so the report copy gets its
        /// own profile folder, which CrtSendReport and Close delete.
        /// </summary>
        private const int REPORT_SLOT = -1000;

        [SerializeField]
        private GameObject container;

        [SerializeField]
        private TMP_InputField txtMessage;

        [SerializeField]
        private GameObject containerInProgress;

        [SerializeField]
        private GameObject containerSuccess;

        [SerializeField]
        private GameObject containerFail;

        /// <summary>
        /// Message kept by SendReport and restored once by the next open, so the typed text
        /// survives a reopen.
        /// </summary>
        private string previousText;
        private bool isOpened;

        // -------------------------------------------------------------------------
        void Awake()
        {
            container.SetActive(false);
            containerInProgress.SetActive(false);

            containerSuccess.SetActive(false);
            containerFail.SetActive(false);
        }

        // -------------------------------------------------------------------------
        public void Open()
        {
            StartCoroutine(CrtOpen());
        }

        // -------------------------------------------------------------------------
        private IEnumerator CrtOpen()
        {
            isOpened = true;

            if (InputManager.isEnabled)
                InputManager.SetProviderActive(false);

            container.SetActive(false);
            containerInProgress.SetActive(false);

            containerSuccess.SetActive(false);
            containerFail.SetActive(false);

            // The template is written first and only overwritten when a previous message exists.
            // previousText is then cleared, so it is used one time.
            txtMessage.text = "1) What happened?\n\n\n2) How can we reproduce it?\n\n";

            if (!string.IsNullOrEmpty(previousText))
            {
                txtMessage.text = previousText;
                previousText = null;
            }

            // The screenshot is taken while container is still inactive, so the dialog itself is
            // not in the picture. The panel and the pause follow only after the capture finishes.
            yield return StartCoroutine(Report.CaptureScreenshot(Application.persistentDataPath, "ReportScreenshot.png"));

            container.SetActive(true);
            Time.timeScale = 0f;
        }

        // -------------------------------------------------------------------------
        public void SendReport()
        {
            previousText = txtMessage.text;
            // The in-progress panel stays up after the send; only Close hides it, while the
            // callbacks just activate the success or fail panel.
            containerInProgress.SetActive(true);

            StartCoroutine(CrtSendReport());
        }

        // -------------------------------------------------------------------------
        public void Close()
        {
            isOpened = false;

            if (InputManager.isEnabled)
                InputManager.SetProviderActive(true);

            // Removes the report copy of the save so the folder does not linger between reports.
            if (Directory.Exists(SaveUtils.GetProfilePath(REPORT_SLOT)))
                Directory.Delete(SaveUtils.GetProfilePath(REPORT_SLOT), true);

            containerInProgress.SetActive(false);
            container.SetActive(false);

            containerSuccess.SetActive(false);
            containerFail.SetActive(false);

            Time.timeScale = 1f;
        }

        // -------------------------------------------------------------------------
        private IEnumerator CrtSendReport()
        {
            // Clears any old copy, then writes the current save anew into the report slot through
            // a state of its own, so the loaded save keeps its slot.
            if (Directory.Exists(SaveUtils.GetProfilePath(REPORT_SLOT)))
                Directory.Delete(SaveUtils.GetProfilePath(REPORT_SLOT), true);

            // If no save is loaded, no report save is written, and since the folder was just
            // deleted, it is left out of the items.
            SaveState current = SaveManager.Get();
            if (current != null)
            {
                SaveState report = SaveState.Create(REPORT_SLOT, SaveState.Data.TYPE.REPORT);
                report.dataArk = current.dataArk;
                report.dataDungeon = current.dataDungeon;
                report.dataBattle = current.dataBattle;
                SaveManager.Save(report, SaveState.Data.TYPE.REPORT, out SaveResult result);
            }

            List<string> items = new List<string>();
            items.Add(Application.persistentDataPath + Report.DirectorySeparator + "ReportScreenshot.png");

            // Logs
            foreach (string log in Console.LogToFiles())
                items.Add(log);

            // Savegame
            if (Directory.Exists(SaveUtils.GetProfilePath(REPORT_SLOT)))
                items.Add(SaveUtils.GetProfilePath(REPORT_SLOT));

            // Sends the message with a hard-coded title and version string and the user name from
            // Platform, and waits for Report.Send to finish.
            yield return StartCoroutine(Report.Send(
                "Warhammer 40k - Mechanicus",
                "1.3.2",
                Platform.Get().GetUserName(),
                txtMessage.text,
                items,
                OnSucceeded,
                OnFailed));
        }

        // -------------------------------------------------------------------------
        private void OnSucceeded()
        {
            containerSuccess.SetActive(true);
        }

        // -------------------------------------------------------------------------
        private void OnFailed()
        {
            containerFail.SetActive(true);
        }
    }
}
