// Stand-in for Unity UI (namespace UnityEngine.UI): a Text's text, and a Button that a host clicks.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Action onClick;

        /// <summary>Runs the listener and says true only while the button is active, enabled and interactable.</summary>
        public bool Click()
        {
            if (!interactable || !isActiveAndEnabled) return false;
            onClick?.Invoke();
            return true;
        }
    }
}
