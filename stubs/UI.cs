// Stand-in for Unity's UI (UnityEngine.UI: Text, Button, InputField) and its events
// (UnityEngine.Events): nothing is drawn; the host invokes onClick and onEndEdit as a player would.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal UnityEventBase Copy()
        {
            UnityEventBase e = (UnityEventBase)MemberwiseClone();
            // Listeners added with AddListener carry over into a copy here, while a Unity clone
            // keeps only the listeners set in the editor.
            e.CopyListeners();
            return e;
        }

        protected abstract void CopyListeners();
    }

    public class UnityEvent : UnityEventBase
    {
        List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
        protected override void CopyListeners() => calls = new List<UnityAction>(calls);
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToArray()) call(arg0); }
        protected override void CopyListeners() => calls = new List<UnityAction<T0>>(calls);
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class InputField : MonoBehaviour
    {
        public class SubmitEvent : UnityEvent<string> { }
        public string text = "";
        public SubmitEvent onEndEdit = new SubmitEvent();
    }
}
