// Backend: stand-in for the app's web server, which can't be reached from here. Serves the
// endpoints that Constants names under /app, in the XML shapes the app reads. Start it with
// `dotnet run --project stubs/Backend -- --urls http://127.0.0.1:5080`.
using Backend;

var builder = WebApplication.CreateBuilder(args);
var app = builder.Build();

var data = Path.Combine(AppContext.BaseDirectory, "Data");
var registry = new CardRegistry(Path.Combine(data, "cartoes.xml"));

IResult Xml(object element) => Results.Text(element.ToString(), "application/xml; charset=utf-8");

app.MapGet("/app/dadosapp", () => Results.File(Path.Combine(data, "dadosapp.xml"), "application/xml; charset=utf-8"));
app.MapGet("/app/loginjovem", (string dt, string cartao) => Xml(registry.Login(dt, cartao)));
app.MapGet("/app/registarcartao", (HttpRequest request) => Xml(registry.Register(name => request.Query[name].FirstOrDefault(), DateTime.Today)));
app.MapGet("/app/suspender_conta", (string cartao, HttpRequest request) => Xml(registry.SetState("suspender_conta", cartao, 3, request.Query["motivo"])));
app.MapGet("/app/eliminar_conta", (string cartao, HttpRequest request) => Xml(registry.SetState("eliminar_conta", cartao, 4, request.Query["motivo"])));

app.Run();
