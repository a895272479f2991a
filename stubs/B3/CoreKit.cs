// Stand-in for the maker's B3.CoreKit, which can't be had: only what the feedback workers use.
using System;

namespace B3.CoreKit
{
	public class ExecContext
	{
	}

	public interface IUrl
	{
		string Host { get; }
	}

	public class Url : IUrl
	{
		Uri mUri;

		public Url( string url )
		{
			mUri = new Uri( url );
		}

		public string Host
		{
			get { return mUri.Host; }
		}

		public override string ToString()
		{
			return mUri.AbsoluteUri;
		}
	}

	public static class S
	{
		public static string Get( string text )
		{
			return text;
		}
	}
}
