// Stand-in for Mono.Android (Xamarin.Android): Java.Lang, Java.IO, Android.OS, Android.Net, Android.Util,
// Android.Runtime, Android.Graphics and Android.Resource, as far as the glossary app calls them.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;

namespace Java.Lang
{
	public interface ICharSequence { }

	public class Object : IDisposable
	{
		public void Dispose() { }
	}

	public class String : Object, ICharSequence
	{
		readonly string value;
		public String(string value) { this.value = value; }
		public override string ToString() { return value; }
	}
}

namespace Java.IO
{
	/// <summary>Names the asset file that an AssetFileDescriptor opened.</summary>
	public class FileDescriptor : Java.Lang.Object
	{
		internal string Path;
	}
}

namespace Android
{
	public static class Resource
	{
		public static class Id
		{
			public const int Text1 = 16908308;
		}
	}
}

namespace Android.Graphics
{
	public struct Color { }
}

namespace Android.Util
{
	public interface IAttributeSet { }
}

namespace Android.Runtime
{
	/// <summary>Names the app's Resource class; the host reads it to map resource ids to names.</summary>
	[AttributeUsage(AttributeTargets.Assembly)]
	public class ResourceDesignerAttribute : Attribute
	{
		public ResourceDesignerAttribute(string fullName) { FullName = fullName; }
		public string FullName { get; private set; }
		public bool IsApplication { get; set; }
	}

	public static class ResourceIdManager
	{
		// Merges library resource ids into the app's on Android; here the app's ids are the only ones.
		public static void UpdateIdValues() { }
	}
}

namespace Android.OS
{
	public class Bundle : Java.Lang.Object { }

	/// <summary>Posts to the main thread's queue, which the device console runs between commands.</summary>
	public class Handler : Java.Lang.Object
	{
		public bool PostDelayed(Action action, long delayMillis)
		{
			Host.Post(action, delayMillis, this);
			return true;
		}

		public bool Post(Action action) { return PostDelayed(action, 0); }

		public void RemoveCallbacks(Action action)
		{
			Host.Queue.RemoveAll(p => p.Owner == this && p.Run.Equals(action));
		}
	}
}

namespace Android.Net
{
	/// <summary>scheme:[//authority]path[?query][#fragment], kept as written; getters decode.</summary>
	public class Uri : Java.Lang.Object
	{
		string scheme, authority, path, query, fragment;

		public static Uri Parse(string s)
		{
			var u = new Uri();
			int i = s.IndexOf('#');
			if (i >= 0) { u.fragment = s.Substring(i + 1); s = s.Substring(0, i); }
			i = s.IndexOf(':');
			int j = s.IndexOfAny(new[] { '/', '?' });
			if (i > 0 && (j < 0 || i < j)) { u.scheme = s.Substring(0, i); s = s.Substring(i + 1); }
			if (u.scheme != null && !s.StartsWith("/"))
			{
				u.authority = s; // opaque, e.g. rpc:play?url=x: no path nor query
				u.opaque = true;
				return u;
			}
			i = s.IndexOf('?');
			if (i >= 0) { u.query = s.Substring(i + 1); s = s.Substring(0, i); }
			if (s.StartsWith("//"))
			{
				i = s.IndexOf('/', 2);
				u.authority = i < 0 ? s.Substring(2) : s.Substring(2, i - 2);
				s = i < 0 ? "" : s.Substring(i);
			}
			u.path = s;
			return u;
		}

		bool opaque;

		static string Decode(string s) { return s == null ? null : System.Uri.UnescapeDataString(s); }

		public string Authority { get { return opaque ? null : Decode(authority); } }
		public string Path { get { return Decode(path); } }
		public string Query { get { return Decode(query); } }
		public string Fragment { get { return Decode(fragment); } }
		public IList<string> PathSegments
		{
			get { return (path ?? "").Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(Decode).ToList(); }
		}
		public string LastPathSegment { get { return PathSegments.LastOrDefault(); } }

		public override string ToString()
		{
			var s = scheme == null ? "" : scheme + ":";
			if (opaque) s += authority;
			else s += (authority == null ? "" : "//" + authority) + path + (query == null ? "" : "?" + query);
			return s + (fragment == null ? "" : "#" + fragment);
		}

		public Builder BuildUpon() { return new Builder { uri = Parse(ToString()) }; }

		public class Builder : Java.Lang.Object
		{
			internal Uri uri;

			public Builder AppendQueryParameter(string key, string value)
			{
				var pair = System.Uri.EscapeDataString(key) + "=" + System.Uri.EscapeDataString(value);
				uri.query = string.IsNullOrEmpty(uri.query) ? pair : uri.query + "&" + pair;
				return this;
			}

			public Uri Build() { return Parse(uri.ToString()); }
		}
	}
}
