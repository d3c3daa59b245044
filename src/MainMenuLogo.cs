/*
 * Reveals the menu logo: Show activates it with the material's _Transition at 0, then after
 * logoStartTime seconds tweens it to 1 over 2 seconds.
 */
using System.Collections;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.Log;
using ZenveVik.Platform;
using ZenveVik.Utils.Fmod;
using DG.Tweening;
using I2.Loc;
using Mechanicus.Config;
using Mechanicus.Contexts;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.UI;
using Mechanicus.Game;
using Mechanicus.UI;
using Mechanicus.UI.Window;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[RequireComponent(typeof(UnityEngine.UI.Image))]
public class MainMenuLogo : MonoBehaviour {
    /// <summary>
    /// Delay in seconds before the reveal tween starts, 19 unless set in the inspector.
    /// </summary>
    public float logoStartTime = 19;
    public void Show () {
        gameObject.SetActive(true);
        GetComponent<Image>().material.SetFloat("_Transition", 0f);
        StartCoroutine(CrtShow());
    }
    IEnumerator CrtShow () {
        yield return new WaitForSeconds(logoStartTime);
        GetComponent<Image>().material.DOFloat(1f, "_Transition", 2f);
    }
}
