// Stand-in for Mono.Android (Xamarin.Android): Android.Views and Android.Widget, as far as the glossary app
// calls them. Views hold what the device console shows; its commands raise their events.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;

namespace Android.Views
{
	public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }
	public enum ScrollbarStyles { InsideOverlay = 0 }
	public enum Keycode { Back = 4 }
	public enum MotionEventActions { Down = 0, Up = 1 }

	public class KeyEvent : Java.Lang.Object
	{
		public bool IsTracking { get; private set; }
		public void StartTracking() { IsTracking = true; }
	}

	public class MotionEvent : Java.Lang.Object
	{
		internal float X, Y;
		public MotionEventActions Action { get; internal set; }
		public float GetX() { return X; }
		public float GetY() { return Y; }
	}

	public class View : Java.Lang.Object
	{
		internal Context context;

		public View() { }
		public View(Context context, IAttributeSet attrs) { this.context = context; }

		public Context Context { get { return context; } }
		public int Id { get; set; }
		public ViewStates Visibility { get; set; }
		public bool Enabled { get; set; } = true;
		public bool LongClickable { get; set; }
		public ScrollbarStyles ScrollBarStyle { get; set; }

		public event EventHandler Click;
		public event EventHandler<TouchEventArgs> Touch;
		public event EventHandler<LongClickEventArgs> LongClick;
		public event EventHandler<CreateContextMenuEventArgs> ContextMenuCreated;

		internal virtual IEnumerable<View> Children { get { return Enumerable.Empty<View>(); } }
		internal bool Clickable { get { return Click != null; } }
		internal void PerformClick() { if (Click != null) Click(this, EventArgs.Empty); }

		/// <summary>A tap: Down then Up at one point, each to the Touch listener.</summary>
		internal bool DispatchTouch(MotionEventActions action, float x, float y)
		{
			var e = new TouchEventArgs(false, new MotionEvent { Action = action, X = x, Y = y });
			if (Touch != null) Touch(this, e);
			return e.Handled;
		}

		/// <summary>A long press reaches the LongClick listener only while the view is long-clickable.</summary>
		internal void PerformLongClick()
		{
			if (LongClickable && LongClick != null) LongClick(this, new LongClickEventArgs(false));
		}

		internal Menu CreateContextMenu(IContextMenuContextMenuInfo info)
		{
			if (ContextMenuCreated == null) return null;
			var menu = new Menu { MenuInfo = info };
			ContextMenuCreated(this, new CreateContextMenuEventArgs(menu, this, info));
			return menu;
		}

		public View FindViewById(int id)
		{
			if (Id == id) return this;
			return Children.Select(c => c.FindViewById(id)).FirstOrDefault(v => v != null);
		}

		public T FindViewById<T>(int id) where T : View { return (T)FindViewById(id); }

		public class TouchEventArgs : EventArgs
		{
			public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
			public bool Handled { get; set; }
			public MotionEvent Event { get; private set; }
		}

		public class LongClickEventArgs : EventArgs
		{
			public LongClickEventArgs(bool handled) { Handled = handled; }
			public bool Handled { get; set; }
		}

		public class CreateContextMenuEventArgs : EventArgs
		{
			public CreateContextMenuEventArgs(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo) { Menu = menu; V = v; MenuInfo = menuInfo; }
			public IContextMenu Menu { get; private set; }
			public View V { get; private set; }
			public IContextMenuContextMenuInfo MenuInfo { get; private set; }
		}
	}

	public class ViewGroup : View
	{
		internal readonly List<View> children = new List<View>();
		internal override IEnumerable<View> Children { get { return children; } }
		/// <summary>
		/// No parent check is made, so a view can be added twice or to two groups, unlike Android,
		/// which throws when the child already has a parent.
		/// </summary>
		public void AddView(View child) { children.Add(child); }
	}

	public interface IContextMenuContextMenuInfo { }

	public interface IMenuItem
	{
		int ItemId { get; }
		bool IsVisible { get; }
		IMenuItem SetVisible(bool visible);
		IContextMenuContextMenuInfo MenuInfo { get; }
	}

	public interface IMenu
	{
		IMenuItem FindItem(int id);
		IMenuItem Add(int groupId, int itemId, int order, int titleRes);
	}

	public interface IContextMenu : IMenu { }

	class MenuItem : Java.Lang.Object, IMenuItem
	{
		internal string Title;
		bool visible = true;
		public int ItemId { get; internal set; }
		public bool IsVisible { get { return visible; } }
		public IMenuItem SetVisible(bool visible) { this.visible = visible; return this; }
		public IContextMenuContextMenuInfo MenuInfo { get; internal set; }
	}

	class Menu : Java.Lang.Object, IContextMenu
	{
		internal readonly List<MenuItem> Items = new List<MenuItem>();
		internal IContextMenuContextMenuInfo MenuInfo;

		public IMenuItem FindItem(int id) { return Items.FirstOrDefault(i => i.ItemId == id); }
		/// <summary>
		/// The group and order are ignored, and items stay in the order they were added, unlike
		/// Android, which sorts menu items by their order value.
		/// </summary>
		public IMenuItem Add(int groupId, int itemId, int order, int titleRes) { return Add(itemId, Application.Context.GetString(titleRes)); }

		internal IMenuItem Add(int itemId, string title)
		{
			var item = new MenuItem { ItemId = itemId, Title = title, MenuInfo = MenuInfo };
			Items.Add(item);
			return item;
		}
	}

	public class MenuInflater : Java.Lang.Object
	{
		public void Inflate(int menuRes, IMenu menu)
		{
			foreach (var item in Host.Xml("menu", menuRes).Descendants("item"))
				((Menu)menu).Add(Host.IdOf((string)item.Attribute(Host.A + "id")), Host.Text((string)item.Attribute(Host.A + "title")));
		}
	}

	public class LayoutInflater : Java.Lang.Object
	{
		internal Context context;

		public View Inflate(int resource, ViewGroup root)
		{
			var view = Host.Build(context, Host.Xml("layout", resource));
			if (root == null) return view;
			root.AddView(view);
			return root;
		}
	}
}

namespace Android.Widget
{
	public class LinearLayout : ViewGroup { }
	public class RelativeLayout : ViewGroup { }
	public class FrameLayout : ViewGroup { }

	public class TextView : View
	{
		public string Text { get; set; }
	}

	public class Button : TextView { }

	public class CompoundButton : Button
	{
		bool isChecked;

		/// <summary>Raises CheckedChange only when the state changes, as Android does.</summary>
		public bool Checked
		{
			get { return isChecked; }
			set
			{
				if (isChecked == value) return;
				isChecked = value;
				if (CheckedChange != null) CheckedChange(this, new CheckedChangeEventArgs(value));
			}
		}

		public void Toggle() { Checked = !Checked; }

		public event EventHandler<CheckedChangeEventArgs> CheckedChange;

		public class CheckedChangeEventArgs : EventArgs
		{
			public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
			public bool IsChecked { get; private set; }
		}
	}

	public class CheckBox : CompoundButton { }

	public class ImageView : View
	{
		internal int ImageId;
		public void SetImageResource(int resId) { ImageId = resId; }
	}

	public class ImageButton : ImageView { }

	public interface IListAdapter
	{
		int Count { get; }
		long GetItemId(int position);
		View GetView(int position, View convertView, ViewGroup parent);
		bool AreAllItemsEnabled();
		bool IsEnabled(int position);
	}

	public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
	{
		public abstract int Count { get; }
		public abstract long GetItemId(int position);
		public abstract View GetView(int position, View convertView, ViewGroup parent);
		public virtual bool AreAllItemsEnabled() { return true; }
		public virtual bool IsEnabled(int position) { return true; }
	}

	public abstract class BaseAdapter<T> : BaseAdapter
	{
		public abstract T this[int position] { get; }
	}

	public interface ISectionIndexer
	{
		int GetPositionForSection(int section);
		int GetSectionForPosition(int position);
		Java.Lang.Object[] GetSections();
	}

	public class AdapterView : ViewGroup
	{
		IListAdapter adapter;
		List<View> rows;
		bool dirty;

		public IListAdapter Adapter
		{
			get { return adapter; }
			set { adapter = value; rows = null; }
		}

		public event EventHandler<ItemClickEventArgs> ItemClick;

		/// <summary>Rows are got from the adapter when first laid out and again after InvalidateViews;
		/// old row views are handed back for reuse.</summary>
		internal List<View> Rows
		{
			get
			{
				if (adapter == null) return new List<View>();
				if (rows == null || dirty || rows.Count != adapter.Count)
				{
					var old = rows ?? new List<View>();
					// Every row is built at once, not only those on screen as in Android, and each
					// is offered the old view at its own position for reuse.
					rows = Enumerable.Range(0, adapter.Count).Select(i => adapter.GetView(i, i < old.Count ? old[i] : null, this)).ToList();
					dirty = false;
				}
				return rows;
			}
		}

		internal override IEnumerable<View> Children { get { return Rows; } }

		internal bool IsRowEnabled(int position) { return adapter.AreAllItemsEnabled() || adapter.IsEnabled(position); }

		internal bool Tap(int position)
		{
			if (!IsRowEnabled(position)) return false;
			if (ItemClick != null) ItemClick(this, new ItemClickEventArgs(this, Rows[position], position, adapter.GetItemId(position)));
			return true;
		}

		internal Menu LongPress(int position)
		{
			return CreateContextMenu(new AdapterContextMenuInfo(Rows[position], position, adapter.GetItemId(position)));
		}

		public void InvalidateViews() { dirty = true; }

		public class ItemClickEventArgs : EventArgs
		{
			public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
			public AdapterView Parent { get; private set; }
			public View View { get; private set; }
			public int Position { get; private set; }
			public long Id { get; private set; }
		}

		public class AdapterContextMenuInfo : Java.Lang.Object, IContextMenuContextMenuInfo
		{
			public AdapterContextMenuInfo(View targetView, int position, long id) { TargetView = targetView; Position = position; Id = id; }
			public View TargetView { get; private set; }
			public int Position { get; private set; }
			public long Id { get; private set; }
		}
	}

	public class ListView : AdapterView
	{
		public bool FastScrollEnabled { get; set; }
		public bool ScrollingCacheEnabled { get; set; }
	}

	/// <summary>Play/pause bar over its anchor; Show() hides itself after 3 s, Show(0) stays.</summary>
	public class MediaController : FrameLayout
	{
		readonly Handler handler = new Handler();
		internal IMediaPlayerControl Player;

		public MediaController(Context context)
		{
			this.context = context;
			var activity = context as Activity;
			if (activity != null) activity.mediaController = this;
		}

		public bool IsShowing { get; private set; }
		/// <summary>
		/// The anchor is ignored here, unlike Android, which places the controller against that
		/// view.
		/// </summary>
		public void SetAnchorView(View view) { }
		public void SetMediaPlayer(IMediaPlayerControl player) { Player = player; }
		public void Show() { Show(3000); }

		public void Show(int timeout)
		{
			IsShowing = true;
			handler.RemoveCallbacks(Hide);
			if (timeout != 0) handler.PostDelayed(Hide, timeout);
		}

		public void Hide()
		{
			IsShowing = false;
			handler.RemoveCallbacks(Hide);
		}

		/// <summary>The one play/pause button.</summary>
		internal void PressPlayPause()
		{
			if (Player.IsPlaying) Player.Pause();
			else Player.Start();
			Show();
		}

		public interface IMediaPlayerControl
		{
			bool CanPause();
			bool CanSeekBackward();
			bool CanSeekForward();
			int BufferPercentage { get; }
			int CurrentPosition { get; }
			int Duration { get; }
			bool IsPlaying { get; }
			void Pause();
			void SeekTo(int pos);
			void Start();
		}
	}
}
