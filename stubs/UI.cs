// Stand-in for Unity's UI (UnityEngine.UI) and TextMeshPro (TMPro): the widgets hold what they show;
// layout and drawing are the renderer's, which is not rebuilt.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public TextAnchor alignment;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Material material;
    }

    public class InputField : Behaviour
    {
        public string text = "";
        public bool isFocused { get; private set; }

        public void ActivateInputField() => isFocused = true;

        public void Select()
        {
        }
    }

    public class ScrollRect : Behaviour
    {
        public float verticalNormalizedPosition = 1f;
    }

    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        // listeners added at run time are not copied by Instantiate
        internal override Component Copy()
        {
            var button = (Button)base.Copy();
            button.onClick = new ButtonClickedEvent();
            return button;
        }

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call) => listeners.Add(call);

            public void Invoke()
            {
                foreach (Action call in listeners.ToList())
                    call();
            }
        }
    }

    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
    }
}
