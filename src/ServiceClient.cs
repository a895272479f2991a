/*
 * Calls the SOAP web service at the given URL, one method per remote operation: each packs its
 * arguments in order, sends them with Invoke and casts the first value of the reply to its return
 * type.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;

namespace Service.FeedbackExplorer.Client
{
	/// <summary>
	/// Request elements go in this namespace, which is why the tests look up the stored comment's
	/// guid under it.
	/// </summary>
	[WebServiceBinding( Namespace = "http://tempuri.org/" )]
	public class ServiceClient : SoapHttpClientProtocol
	{
		public ServiceClient( string url )
		{
			Url = url;
		}

		[SoapDocumentMethod]
		public int GetVersion()
		{
			return (int) Invoke( "GetVersion", new object[ 0 ] )[ 0 ];
		}

		[SoapDocumentMethod]
		public bool GetAnonymousEnabled( string pid )
		{
			return (bool) Invoke( "GetAnonymousEnabled", new object[] { pid } )[ 0 ];
		}

		[SoapDocumentMethod]
		public XmlDocument GetPulseConfiguration()
		{
			return (XmlDocument) Invoke( "GetPulseConfiguration", new object[ 0 ] )[ 0 ];
		}

		[SoapDocumentMethod]
		public XmlDocument GetTarget( string liveHelpKey )
		{
			return (XmlDocument) Invoke( "GetTarget", new object[] { liveHelpKey } )[ 0 ];
		}

		[SoapDocumentMethod]
		public XmlDocument GetAverageRating( string topicId )
		{
			return (XmlDocument) Invoke( "GetAverageRating", new object[] { topicId } )[ 0 ];
		}

		[SoapDocumentMethod]
		public void TryAddComment( string topicId, string guid, string userName, string subject, string comment, string parentCommentId )
		{
			// The server stub reads the first child of a call as its id, so topicId must stay the
			// first parameter here.
			Invoke( "TryAddComment", new object[] { topicId, guid, userName, subject, comment, parentCommentId } );
		}
	}
}
