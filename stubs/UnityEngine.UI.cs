// Stand-in for Unity's UI (UnityEngine.UI), which can't run here: Button, Text and Image with only
// the members this game calls. A tap is Button.onClick.Invoke(), as the player stand-in does it.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public bool interactable = true;
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            private readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) => listeners.Add(call);
            public void Invoke()
            {
                foreach (Action listener in listeners.ToArray())
                    listener();
            }
        }
    }

    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
        public Material material = new Material();
    }
}
