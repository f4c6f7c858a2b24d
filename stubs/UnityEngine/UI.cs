// Stand-in for Unity's UI (UnityEngine.UI): Graphic with CrossFadeAlpha, Text, Image and Button.
// A Button's onClick is what the scene wires to it; the host's `press` command invokes it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class CanvasRenderer
    {
        float alpha = 1;
        public float GetAlpha() => alpha;
        public void SetAlpha(float a) { alpha = a; }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        [NonSerialized] CanvasRenderer canvas;
        float fadeFrom, fadeTo, fadeTime, fadeLength;
        bool fadeUnscaled;
        public CanvasRenderer canvasRenderer => canvas ?? (canvas = new CanvasRenderer());

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            fadeFrom = canvasRenderer.GetAlpha(); fadeTo = alpha; fadeTime = 0; fadeLength = duration; fadeUnscaled = ignoreTimeScale;
            if (duration <= 0) canvasRenderer.SetAlpha(alpha);
        }

        void Update()
        {
            if (fadeLength <= 0 || fadeTime >= fadeLength) return;
            fadeTime += fadeUnscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            canvasRenderer.SetAlpha(Mathf.Lerp(fadeFrom, fadeTo, fadeTime / fadeLength));
        }
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) => listeners.Add(call);
            public void Invoke() { foreach (Action a in listeners.ToArray()) a(); }
        }

        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public class AsyncOperation { }

    public static class SceneManager
    {
        public static void LoadScene(string name) => Engine.LoadScene(name);
        public static void LoadScene(int index) => Engine.LoadScene(index);
        /// <summary>
        /// Loads at once through the same call as LoadScene and returns an AsyncOperation with no
        /// members, unlike Unity, where the load runs over later frames and the operation reports
        /// progress and isDone.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(int index) { Engine.LoadScene(index); return new AsyncOperation(); }
        public static Scene GetActiveScene() => new Scene { name = Engine.ActiveSceneName };
    }
}
