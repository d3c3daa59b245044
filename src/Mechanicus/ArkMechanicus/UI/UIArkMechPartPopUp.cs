/*
 * Animates a pop-up panel in: Display starts a coroutine that grows the border vertically, then
 * widens the background and reveals the content. Hide switches all three pieces off at once, and
 * OnDisable stops any running animation through the stored coroutine handle.
 */
using System.Collections;
using DG.Tweening;
using Mechanicus.Dungeon.Data.Libraries.Abilities;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.ArkMechanicus.UI
{
  public class UIArkMechPartPopUp : UIArkMechPart
  {
    public UIArkMechPartPopUp.DIRECTION direction;
    public Image imgBG;
    public Image imgBorder;
    /// <summary>
    /// Handle of the running ScaleIn coroutine; stays null until Display is first called.
    /// </summary>
    private Coroutine scaleIn;

    private void OnDisable()
    {
      if (this.scaleIn == null)
        return;
      this.StopCoroutine(this.scaleIn);
    }

    public override void Display() => this.scaleIn = this.StartCoroutine(this.ScaleIn());

    public override void Hide()
    {
      this.imgBG.gameObject.SetActive(false);
      this.imgBorder.gameObject.SetActive(false);
      this.rtrContent.gameObject.SetActive(false);
    }

    private IEnumerator ScaleIn()
    {
      this.rtrContent.gameObject.SetActive(false);
      this.imgBG.gameObject.SetActive(true);
      this.imgBG.rectTransform.localScale = new Vector3(0.0f, 1f, 1f);
      this.imgBorder.gameObject.SetActive(true);
      this.imgBorder.rectTransform.localScale = new Vector3(1f, 0.1f, 1f);
      this.imgBorder.rectTransform.DOScaleY(1f, 0.25f);
      // The background tween starts only after the border's 0.25 s grow, and the content turns on
      // at that same moment without waiting for the background to finish.
      yield return new WaitForSeconds(0.25f);
      this.imgBG.transform.DOScaleX(1f, 0.25f);
      this.rtrContent.gameObject.SetActive(true);
    }

    public enum DIRECTION
    {
      NONE,
      LEFT,
      RIGHT,
    }
  }
}
