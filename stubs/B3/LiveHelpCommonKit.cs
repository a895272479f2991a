// Stand-in for the maker's B3.LiveHelpCommonKit, which can't be had: only what the feedback workers use.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace B3.LiveHelpCommonKit
{
	public enum LiveHelpExceptionCode
	{
		KeyExpired = 1,
		KeyInvalid = 2
	}

	public class UserProfile
	{
		string mHost;
		Dictionary<string, string> mItems;

		public UserProfile( string host )
		{
			mHost = host;
		}

		/// <summary>
		/// Writes a new "Guid" first where the host has none, so that it stays the same for that host.
		/// </summary>
		public void LoadFromRegistry()
		{
			using( RegistryKey key = Registry.CurrentUser.CreateSubKey( @"Software\B3\Feedback\" + mHost ) )
			{
				if( key.GetValue( "Guid" ) == null )
				{
					key.SetValue( "Guid", Guid.NewGuid().ToString() );
				}

				mItems = key.GetValueNames().ToDictionary( name => name, name => key.GetValue( name ).ToString() );
			}
		}

		public string GetItem( string name )
		{
			return mItems.ContainsKey( name ) ? mItems[ name ] : null;
		}
	}
}
