// Stand-in for the Feedback Server, which can't be had here: a SOAP 1.1 server on HttpListener that
// answers the calls of ServiceClient from data.xml beside it. It holds no keys.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Xml.Linq;

public class FeedbackServer
{
	static XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
	XDocument mData = XDocument.Load( Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "data.xml" ) );
	int mVersion;

	public XDocument Data
	{
		get { return mData; }
	}

	public static FeedbackServer Start( string prefix, int version )
	{
		FeedbackServer server = new FeedbackServer();
		server.mVersion = version;
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add( prefix );
		listener.Start();
		new Thread( () => { while( true ) server.Answer( listener.GetContext() ); } ) { IsBackground = true }.Start();
		return server;
	}

	static void Main( string[] args )
	{
		Start( args[ 0 ], args.Length > 1 ? int.Parse( args[ 1 ] ) : 5 );
		Thread.Sleep( Timeout.Infinite );
	}

	void Answer( HttpListenerContext context )
	{
		XElement call = XDocument.Load( context.Request.InputStream ).Root.Element( Soap + "Body" ).Elements().First();
		XElement content;
		try
		{
			content = new XElement( call.Name + "Response", new XElement( call.Name + "Result", Call( call ) ) );
		}

		catch( Exception exception )
		{
			context.Response.StatusCode = 500;
			content = new XElement( Soap + "Fault",
				new XElement( "faultcode", exception is NotSupportedException ? "soap:Client" : "soap:Server" ),
				new XElement( "faultstring", exception.Message ),
				exception is NullReferenceException ? null : new XElement( "detail", new XElement( "Exception", new XAttribute( "ErrorCode", exception is UnauthorizedAccessException ? 2 : 0 ), new XAttribute( "Message", exception.Message ) ) ) );
		}

		context.Response.ContentType = "text/xml; charset=utf-8";
		new XElement( Soap + "Envelope", new XAttribute( XNamespace.Xmlns + "soap", Soap ), new XElement( Soap + "Body", content ) ).Save( context.Response.OutputStream );
		context.Response.Close();
	}

	object Call( XElement call )
	{
		string id = (string) call.Elements().FirstOrDefault();
		switch( call.Name.LocalName )
		{
			case "GetVersion":
				return mVersion;
			case "GetPulseConfiguration":
				return mData.Root.Element( "Configuration" );
			case "GetAnonymousEnabled":
				return Find( "Product", id ).Attribute( "Anonymous" ).Value;
			case "GetAverageRating":
				double[] ratings = Find( "Topic", id ).Elements( "Rating" ).Select( rating => (double) rating ).ToArray();
				return new XElement( "Rating", new XAttribute( "RatingCount", ratings.Length ), ratings.Length > 0 ? new XAttribute( "AverageRating", ratings.Average() ) : null );
			case "TryAddComment":
				Find( "Topic", id ).Add( call );
				Console.WriteLine( "Comment: " + string.Join( " | ", call.Elements().Select( field => field.Value ) ) );
				return null;
			case "GetTarget":
				throw new UnauthorizedAccessException( "The key is invalid." );
			default:
				throw new NotSupportedException( "Unknown call " + call.Name.LocalName );
		}
	}

	XElement Find( string kind, string id )
	{
		return mData.Root.Elements( kind ).FirstOrDefault( element => (string) element.Attribute( "Id" ) == id ) ?? throw new ArgumentException( "Unknown " + kind + " " + id );
	}
}
