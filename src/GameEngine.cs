using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.SilverLight
{
	/// <summary>
	/// The client's UI elements hold state only; the engine that hosts the scene draws them.
	/// </summary>
	public class UIElement
	{
		public string Name;
		public double Left, Top, Width, Height;
		public int ZIndex;
		/// <summary>The hint mark shown on the element.</summary>
		public bool ShowHint;

		public double ActualWidth { get { return Width; } }
		public double ActualHeight { get { return Height; } }
	}

	public record struct Point(double X, double Y);

	public class Canvas : UIElement
	{
		public List<UIElement> Children = new List<UIElement>();

		public UIElement FindName(string name)
		{
			return Children.Find(c => c.Name == name);
		}

		public static int GetZIndex(UIElement element)
		{
			return element.ZIndex;
		}

		public static void SetZIndex(UIElement element, int zIndex)
		{
			element.ZIndex = zIndex;
		}
	}

	public enum ChildWindowModalType { None, TransBak }

	public class ImageURL
	{
		public string URL;

		public ImageURL(string url)
		{
			URL = url;
		}
	}

	public class DPSelectedItemEventArgs : EventArgs
	{
		public int ID, Type, IDType, GetThingOpt;
		public object Tag;
		public string Title;
	}

	public class GChildWindow : UIElement
	{
		/// <summary>The Z index of the window raised last.</summary>
		public static int ZZ;

		public string Title, ImgTitle;
		public bool Visibility = true;
		public bool Modal;
		public ChildWindowModalType ModalType;
		public double HeadLeft, HeadTop, HeadWidth, HeadHeight, BodyLeft, BodyTop, BodyWidth, BodyHeight;
		public Point WinTouchPos;
		public Canvas BodyPresenter = new Canvas();
		/// <summary>Called by the frame's close button; false keeps the window open.</summary>
		public Func<object, EventArgs, bool> ChildWindowClose;

		/// <summary>
		/// Puts the content in the presenter at left, top. With fit the window takes the size of its
		/// head and body.
		/// </summary>
		public void SetContent(Canvas presenter, UIElement content, double left, double top, bool fit)
		{
			content.Left = left;
			content.Top = top;
			presenter.Children.Add(content);
			if (fit)
			{
				Width = Math.Max(HeadLeft + HeadWidth, BodyLeft + BodyWidth);
				Height = BodyTop + BodyHeight;
			}
		}
	}
}

namespace AldaRix.GameEngine.Tools
{
	public static class U3DUtils
	{
		public static T NEW<T>() where T : new()
		{
			return new T();
		}
	}

	public static class MUDebug
	{
		public static void Log(string text)
		{
			Console.WriteLine(text);
		}
	}
}

namespace AldaRix.GameEngine.Logic
{
	/// <summary>
	/// Hands each event to the listeners added for its class.
	/// </summary>
	public class EventDispatcher
	{
		private Dictionary<Type, List<Action<object>>> listeners = new Dictionary<Type, List<Action<object>>>();

		public void addEventListener(Type type, Action<object> listener)
		{
			if (!listeners.ContainsKey(type))
			{
				listeners[type] = new List<Action<object>>();
			}
			listeners[type].Add(listener);
		}

		public void dispatchEvent(object evt)
		{
			if (listeners.TryGetValue(evt.GetType(), out List<Action<object>> list))
			{
				list.ForEach(l => l(evt));
			}
		}
	}
}

namespace AldaRix.GameEngine.Network
{
	/// <summary>
	/// The connection to the game server.
	/// </summary>
	public interface ITCPClient
	{
		void SendCmd(int cmdID, string cmdData);
	}
}
