// Stand-in for the advertising server: answers ServerConnect's get_data post with the <data>
// settings kept for the posted uid in settings.xml, read on each request.
using System.Xml;

WebApplication app = WebApplication.CreateBuilder(args).Build();

app.MapPost("/advertising/engine.php", async (HttpRequest request) => {
	IFormCollection form = await request.ReadFormAsync();
	if(form["actions"] != "get_data") {
		return Results.BadRequest();
	}
	XmlDocument settings = new XmlDocument();
	settings.XmlResolver = null;
	settings.Load("settings.xml");
	foreach(XmlElement entry in settings.GetElementsByTagName("app")) {
		if(form["uid"] != string.Empty && entry.GetAttribute("uid") == form["uid"]) {
			return Results.Content(entry["data"].OuterXml, "text/xml");
		}
	}
	return Results.NotFound();
});

app.Run();
