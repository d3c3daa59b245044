using UnityEngine;
using ZenveVik.GameSystems.Contexts;

namespace ZenveVik.GameSystems.Ui
{
    // Buttons that belong to one screen must not answer while another context is on top
    // (a window opened over it), so the gamepad cannot press them through that window.
    [RequireComponent(typeof(UiButton))]
    public class UiButtonConstraintContext : UiButtonConstraint
    {
        // --------------------------------------------------------------------

        /// <summary>
        /// The context asset set in the inspector; SetGameContext replaces it.
        /// </summary>
        [SerializeField]
        ScriptableObject gameContextAsset;

        // --------------------------------------------------------------------
        //////////////////
        // MEMBERS

        IGameContext gameContext;

        // --------------------------------------------------------------------

        public IGameContext Context
        {
            get
            {
                if (gameContext == null)
                    gameContext = gameContextAsset as IGameContext;
                return gameContext;
            }
        }

        void OnEnable()
        {
            GameContextSystem.OnUpdateContext += RefreshButtonState;
            RefreshButtonState();
        }

        void OnDisable()
        {
            GameContextSystem.OnUpdateContext -= RefreshButtonState;
        }

        /// <summary>
        /// The button answers only while this context is in the top layer; null lifts the
        /// constraint.
        /// </summary>
        public void SetGameContext(IGameContext context)
        {
            gameContext = context;
            gameContextAsset = context != null ? context.GetScriptableObject() : null;
            RefreshButtonState();
        }

        public override bool IsValid()
        {
            IGameContext context = Context;
            if (context == null)
                return true;
            return GameContextSystem.HasContext(context);
        }
    }
}
