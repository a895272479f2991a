// Stand-in for the maker's B3.AppKit, which can't be had: only what the feedback workers use.
using System.ComponentModel;
using System.Xml;
using B3.CoreKit;

namespace B3.AppKit
{
	public class OpenXmlDocumentCustomBackgroundWorker : BackgroundWorker
	{
		IUrl mUrl;
		XmlDocument mDocument;

		public OpenXmlDocumentCustomBackgroundWorker( ExecContext exe, IUrl url )
		{
			mUrl = url;
		}

		public IUrl Url
		{
			get { return mUrl; }
		}

		public XmlDocument Document
		{
			get { return mDocument; }
			set { mDocument = value; }
		}

		protected override void OnDoWork( DoWorkEventArgs e )
		{
			OnDoWork1( e );
		}

		protected virtual void OnDoWork1( DoWorkEventArgs e )
		{
		}
	}
}
