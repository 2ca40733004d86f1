// Stands in for the Unity player: runs the scene's frames and passes a person's taps and swipes, typed as commands, to it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace UnityPlayer
{
	public class Player
	{
		const float FrameTime = 1f / 30f;
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

		public bool Quitted { get; private set; }

		public Player(params string[] args)
		{
			string data = "player-data", cloud = "player-cloud", account = "player";
			bool ads = true;
			int width = 720, height = 1280, seed = 0;
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				string v = args[i + 1];
				switch (args[i])
				{
					case "--data": data = v; break;
					case "--cloud": cloud = v; break;
					case "--account": account = v; break;
					case "--ads": ads = v != "off"; break;
					case "--seed": seed = int.Parse(v, Inv); break;
					case "--screen":
						string[] wh = v.ToLowerInvariant().Split('x');
						width = int.Parse(wh[0], Inv);
						height = int.Parse(wh[1], Inv);
						break;
					default: throw new ArgumentException("unknown option " + args[i]);
				}
			}

			Directory.CreateDirectory(data);
			EngineLoop.Reset(Path.GetFullPath(data));
			Screen.width = width;
			Screen.height = height;
			UnityEngine.Random.InitState(seed);
			AdService.Available = ads;
			SignInService.Account = account;
			SignInService.CloudFolder = cloud;

			Scene.Build();
			EngineLoop.Frame(FrameTime);
		}

		public string Do(string command)
		{
			StringWriter output = new StringWriter();
			TextWriter outer = EngineLoop.Out;
			EngineLoop.Out = output;
			try
			{
				output.WriteLine("> " + command.Trim());
				Run(command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries), output);
			}
			catch (Exception e)
			{
				while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				output.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
				output.WriteLine(e.StackTrace);
			}
			finally
			{
				EngineLoop.Out = outer;
			}
			return output.ToString();
		}

		void Run(string[] _cmd, TextWriter _out)
		{
			if (_cmd.Length == 0) return;
			string arg = _cmd.Length > 1 ? _cmd[1] : null;
			switch (_cmd[0])
			{
				case "wait":
					float time = Seconds(arg);
					while (time > 1e-4f)
					{
						// Frames of one second are stepped while more than ten seconds remain,
						// then 1/30 s frames, unlike a real player's frame times; "wait 1m" gives
						// 50 frames of 1 s and then about 300 short ones.
						float dt = Math.Min(time, time > 10f ? 1f : FrameTime);
						EngineLoop.Frame(dt);
						time -= dt;
					}
					break;

				case "tap":
					GameObject target = Find(arg);
					if (target == null)
					{
						_out.WriteLine("no active object at " + arg);
					}
					else if (Find("NetworkCurtain") != null)
					{
						_out.WriteLine("the curtain blocks taps");
					}
					else
					{
						string method = _cmd.Length > 2 ? _cmd[2] : "OnClick";
						if (!Send(target, method)) _out.WriteLine(arg + " has no " + method);
						EngineLoop.Frame(FrameTime);
					}
					break;

				case "swipe":
					Vector2 delta = arg == "left" ? new Vector2(-100f, 0f) : arg == "right" ? new Vector2(100f, 0f)
						: arg == "up" ? new Vector2(0f, 100f) : arg == "down" ? new Vector2(0f, -100f) : throw new ArgumentException("swipe left|right|up|down");
					FishCellManager board = MonoSingleton<GameManager>.instance.FishCellMgr;
					if (board == null || !board.gameObject.activeInHierarchy)
					{
						_out.WriteLine("no fish board");
						break;
					}
					Send(board.gameObject, "OnDragStart");
					Send(board.gameObject, "OnDrag", delta);
					Send(board.gameObject, "OnDragEnd");
					EngineLoop.Frame(FrameTime);
					break;

				case "slide":
					UISlider slider = Find(arg)?.GetComponent<UISlider>();
					if (slider == null)
					{
						_out.WriteLine("no slider at " + arg);
						break;
					}
					slider.value = float.Parse(_cmd[2], Inv);
					EngineLoop.Frame(FrameTime);
					break;

				case "show":
					if (arg == null)
					{
						foreach (GameObject root in EngineLoop.Roots) Show(root, SiblingsOf(null), 0, _out);
					}
					else
					{
						GameObject top = Find(arg);
						if (top == null) _out.WriteLine("no active object at " + arg);
						else Show(top, SiblingsOf(top.transform.parent), 0, _out);
					}
					break;

				case "quit":
					Quit();
					break;

				default:
					_out.WriteLine("commands: wait T | tap PATH [METHOD] | swipe left|right|up|down | slide PATH VALUE | show [PATH] | quit");
					break;
			}
		}

		public void Quit()
		{
			if (Quitted) return;
			Quitted = true;
			EngineLoop.Quit();
		}

		// "2", "0.5", "90s", "10m", "3h"
		static float Seconds(string _t)
		{
			float unit = 1f;
			char last = _t[_t.Length - 1];
			if (char.IsLetter(last))
			{
				unit = last == 'h' ? 3600f : last == 'm' ? 60f : 1f;
				_t = _t.Substring(0, _t.Length - 1);
			}
			return float.Parse(_t, Inv) * unit;
		}

		// SendMessage: every script on the object that has the method, public or private.
		static bool Send(GameObject _go, string _method, params object[] _args)
		{
			// With no receiver this only returns false, where Unity's SendMessage, which requires
			// a receiver by default, logs an error.
			bool any = false;
			foreach (MonoBehaviour mb in _go.GetComponents<MonoBehaviour>())
			{
				any |= Call(mb, _method, _args);
			}
			return any;
		}

		static bool Call(MonoBehaviour _mb, string _method, object[] _args)
		{
			Type[] types = Array.ConvertAll(_args ?? new object[0], a => a.GetType());
			for (Type t = _mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(_method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, types, null);
				if (m != null)
				{
					m.Invoke(_mb, _args);
					return true;
				}
			}
			return false;
		}

		#region Paths
		static string Clean(string _name)
		{
			return _name.Replace("(Clone)", "").Trim();
		}

		static List<Transform> SiblingsOf(Transform _parent)
		{
			List<Transform> list = new List<Transform>();
			if (_parent == null)
			{
				foreach (GameObject root in EngineLoop.Roots) list.Add(root.transform);
			}
			else
			{
				for (int i = 0; i < _parent.childCount; i++) list.Add(_parent.GetChild(i));
			}
			return list;
		}

		// Index among same-named siblings, and whether the name repeats.
		static int SameNameIndex(Transform _t, List<Transform> _siblings, out bool _repeats)
		{
			string name = Clean(_t.name);
			int index = -1, count = 0;
			foreach (Transform s in _siblings)
			{
				if (Clean(s.name) != name) continue;
				if (s == _t) index = count;
				count++;
			}
			_repeats = count > 1;
			return index;
		}

		static bool Matches(Transform _t, string _part)
		{
			int hash = _part.LastIndexOf('#');
			string name = hash < 0 ? _part : _part.Substring(0, hash);
			if (Clean(_t.name) != name) return false;
			return hash < 0 || SameNameIndex(_t, SiblingsOf(_t.parent), out _) == int.Parse(_part.Substring(hash + 1), Inv);
		}

		// The newest active object at PATH: names joined by '/', the first at any depth.
		public static GameObject Find(string _path)
		{
			if (string.IsNullOrEmpty(_path)) return null;
			string[] parts = _path.Split('/');
			GameObject found = null;
			foreach (GameObject root in EngineLoop.Roots)
			{
				if (!root.activeInHierarchy) continue;
				foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
				{
					if (!t.gameObject.activeInHierarchy) continue;
					Transform cur = t;
					int i = parts.Length - 1;
					while (i > 0 && cur != null && Matches(cur, parts[i]))
					{
						cur = cur.parent;
						i--;
					}
					if (i == 0 && cur != null && Matches(cur, parts[0])) found = t.gameObject;
				}
			}
			return found;
		}
		#endregion

		#region Show
		static void Show(GameObject _go, List<Transform> _siblings, int _depth, TextWriter _out)
		{
			if (!_go.activeInHierarchy) return;
			StringBuilder line = new StringBuilder(new string(' ', _depth * 2)).Append(Clean(_go.name));
			int index = SameNameIndex(_go.transform, _siblings, out bool repeats);
			if (repeats) line.Append('#').Append(index);

			foreach (Component c in _go.GetComponents<Component>())
			{
				switch (c)
				{
					case UILabel label: line.Append(" \"").Append(label.text?.Replace("\n", "\\n")).Append('"'); break;
					case UISprite sprite when !string.IsNullOrEmpty(sprite.spriteName): line.Append(" sprite=").Append(sprite.spriteName); break;
					case UITexture tex when tex.mainTexture != null: line.Append(" texture=").Append(tex.mainTexture.name); break;
					case UISlider slider: line.Append(" value=").Append(Num(slider.value)); break;
					case UIPanel panel: line.Append(" depth=").Append(panel.depth); break;
					case AudioSource audio when audio.isPlaying && audio.clip != null:
						line.Append(" playing=").Append(audio.clip.name);
						if (audio.mute) line.Append(" muted");
						if (audio.volume != 1f) line.Append(" volume=").Append(Num(audio.volume));
						break;
				}
				if (c is UIWidget w)
				{
					Color col = w.color;
					if (col.r != 1f || col.g != 1f || col.b != 1f)
					{
						line.Append(" color=").Append(ColorName(col));
					}
				}
				if (c is UIRect rect && rect.alpha != 1f) line.Append(" alpha=").Append(Num(rect.alpha));
			}
			_out.WriteLine(line.ToString());

			List<Transform> children = SiblingsOf(_go.transform);
			foreach (Transform child in children) Show(child.gameObject, children, _depth + 1, _out);
		}

		static string ColorName(Color _c)
		{
			if (_c.r == Color.gray.r && _c.g == Color.gray.g && _c.b == Color.gray.b) return "gray";
			if (_c.r == 1f && _c.g == Color.yellow.g && _c.b == 0f) return "yellow";
			return string.Format(Inv, "#{0:X2}{1:X2}{2:X2}", (int)Math.Round(_c.r * 255), (int)Math.Round(_c.g * 255), (int)Math.Round(_c.b * 255));
		}

		static string Num(float _v)
		{
			return _v.ToString("0.##", Inv);
		}
		#endregion
	}
}
