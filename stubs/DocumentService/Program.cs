// Stand-in for the document service, not the real one: it checks the key and renders each request
// as a plain one-page PDF. Run: dotnet run -- --urls http://127.0.0.1:5080 --AuthKey KEY
using System.Text;
using FendeNor.Core;
using FendeNor.Document.SDK.Models.Doc;

DocumentService.Build(args).Run();

public static class DocumentService
{
    public static WebApplication Build(string[] args)
    {
        var app = WebApplication.CreateBuilder(args).Build();
        var key = app.Configuration["AuthKey"];
        app.MapPost("/Api/Document/StatementPDF", (HttpRequest http, StatementInfoRequest request) =>
            Answer(http, key, Fields(request).Prepend("Statement")
                .Concat(request.List.Select(row => string.Join("   ", Fields(row))))));
        app.MapPost("/Api/Document/AccountCertificatePDF", (HttpRequest http, AccountCertificateInfoReqest request) =>
            Answer(http, key, Fields(request).Prepend("Account Certificate")));
        return app;
    }

    static IResult Answer(HttpRequest http, string key, IEnumerable<string> lines)
    {
        if (http.Headers.Authorization != key) return Results.StatusCode(StatusCodes.Status401Unauthorized);
        return Results.Ok(new Result<byte[]> { Code = ResultCode.Success, Data = Pdf(lines) });
    }

    static IEnumerable<string> Fields(object model) =>
        model.GetType().GetProperties().Where(p => p.PropertyType == typeof(string))
            .Select(p => $"{p.Name}: {p.GetValue(model)}");

    static byte[] Pdf(IEnumerable<string> lines)
    {
        var text = string.Join(" T* ", lines.Select(line =>
            $"({line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")}) Tj"));
        var content = $"BT /F1 11 Tf 16 TL 50 750 Td {text} ET";
        string[] objects =
        [
            "<</Type/Catalog/Pages 2 0 R>>",
            "<</Type/Pages/Kids[3 0 R]/Count 1>>",
            "<</Type/Page/Parent 2 0 R/MediaBox[0 0 612 792]/Resources<</Font<</F1 4 0 R>>>>/Contents 5 0 R>>",
            "<</Type/Font/Subtype/Type1/BaseFont/Helvetica>>",
            $"<</Length {content.Length}>>\nstream\n{content}\nendstream"
        ];
        var pdf = new StringBuilder("%PDF-1.4\n");
        var xref = new StringBuilder($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n");
        for (var i = 0; i < objects.Length; i++)
        {
            xref.Append($"{pdf.Length:D10} 00000 n \n");
            pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
        }
        var start = pdf.Length;
        pdf.Append(xref).Append($"trailer\n<</Size {objects.Length + 1}/Root 1 0 R>>\nstartxref\n{start}\n%%EOF\n");
        // Helvetica's text is single-byte: characters outside Latin-1 come out as '?'.
        return Encoding.Latin1.GetBytes(pdf.ToString());
    }
}
