// Stand-in for the Unity player's part that drives the game: frames of game time, pointer and key input, app
// pause and leaving, and a text print of what is on screen. The start (example/) and the tests call it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Player
    {
        /// <summary>Runs frames of 1/30 s for that much game time.</summary>
        public static void Step(float seconds)
        {
            int frames = (int)Math.Round(seconds / Engine.FrameTime);
            for (int i = 0; i < frames; i++)
            {
                Engine.Frame();
            }
        }

        /// <summary>Press and release at the centre of the active node at that path; false when there is none.</summary>
        public static bool Click(string path)
        {
            GameObject node = FindNode(path);
            if (node == null)
            {
                return false;
            }
            Vector2 c = ((RectTransform)node.transform).WorldRect.center;
            Tap(c.x, c.y);
            return true;
        }

        /// <summary>The first active scene node whose path ends with these names ("(Clone)" optional).</summary>
        public static GameObject FindNode(string path)
        {
            path = path.Trim().Trim('/');
            foreach (GameObject go in Engine.ActiveSceneObjects())
            {
                if (Engine.PathMatches(go, path, true))
                {
                    return go;
                }
            }
            return null;
        }

        public static void Tap(float x, float y)
        {
            Press(x, y);
            Release(x, y);
        }

        public static void Drag(float x1, float y1, float x2, float y2, float seconds = 0.3f)
        {
            Press(x1, y1);
            int frames = Math.Max(1, (int)Math.Round(seconds / Engine.FrameTime));
            for (int i = 1; i <= frames; i++)
            {
                float t = (float)i / frames;
                Input.s_MousePosition = new Vector3(x1 + (x2 - x1) * t, y1 + (y2 - y1) * t, 0f);
                Engine.Frame();
            }
            Release(x2, y2);
        }

        static void Press(float x, float y)
        {
            Input.s_MousePosition = new Vector3(x, y, 0f);
            Input.s_Mouse = true;
            Input.s_MouseDown = true;
            Engine.Frame();
        }

        static void Release(float x, float y)
        {
            Input.s_MousePosition = new Vector3(x, y, 0f);
            Input.s_Mouse = false;
            Input.s_MouseUp = true;
            Engine.Frame();
        }

        public static void Key(KeyCode key)
        {
            Input.s_Key = key;
            Input.s_KeyDown = key;
            Engine.Frame();
            Input.s_Key = KeyCode.None;
            Engine.Frame();
        }

        /// <summary>The app goes to the background for that long (real time passes, game time does not).</summary>
        public static void Pause(float seconds)
        {
            Engine.ApplicationPause(true);
            Time.AdvanceRealtime(seconds);
            Engine.ApplicationPause(false);
        }

        /// <summary>The player leaves the game: the app goes to the background (and is not resumed), as on a device.</summary>
        public static void Leave()
        {
            Engine.ApplicationPause(true);
        }

        /// <summary>One line per active node under every root canvas, then the playing BGM.</summary>
        public static string PrintScreen()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject root in Engine.s_Roots.ToArray())
            {
                if (root.activeInHierarchy && root.GetComponent<Canvas>() != null)
                {
                    PrintNode(root, 0, sb);
                }
            }
            string bgm = "none";
            foreach (Object o in Engine.FindAll(typeof(AudioSource)))
            {
                AudioSource a = (AudioSource)o;
                if (a.enabled && a.loop && a.isPlaying && a.clip)
                {
                    bgm = a.clip.name;
                    break;
                }
            }
            sb.Append("BGM: ").Append(bgm).Append('\n');
            return sb.ToString();
        }

        static void PrintNode(GameObject go, int depth, StringBuilder sb)
        {
            sb.Append(' ', depth * 2).Append(go.m_Name);
            foreach (Component c in go.m_Components)
            {
                if (c.m_Destroyed || (c is Behaviour b && !b.enabled))
                {
                    continue;
                }
                PropertyInfo text = c.GetType().GetProperty("text", BindingFlags.Instance | BindingFlags.Public);
                if (text != null && text.PropertyType == typeof(string) && text.CanRead)
                {
                    string s = (string)text.GetValue(c) ?? "";
                    sb.Append(" text \"").Append(s.Replace("\r", "").Replace("\n", "\\n")).Append('"');
                }
                if (c is Image image && image.sprite)
                {
                    sb.Append(" sprite=").Append(image.sprite.name);
                }
                if (c is Graphic g && g.color != Color.white)
                {
                    Color k = g.color;
                    sb.Append(" color=(").Append(F(k.r)).Append(',').Append(F(k.g)).Append(',').Append(F(k.b)).Append(',').Append(F(k.a)).Append(')');
                }
                if (c is Graphic m && m.material != null)
                {
                    sb.Append(" material=").Append(m.material.name);
                }
                if (c is Button button && !button.interactable)
                {
                    sb.Append(" [x]");
                }
            }
            sb.Append('\n');
            foreach (Transform child in go.transform.m_Children)
            {
                if (child.gameObject.activeInHierarchy)
                {
                    PrintNode(child.gameObject, depth + 1, sb);
                }
            }
        }

        static string F(float v) { return v.ToString("0.##", CultureInfo.InvariantCulture); }
    }
}
