/*
 * Starts the stub document service in process on a free port with a fixed key, then drives the
 * client against it. Two tests read the field lines the stub writes into the PDF text. Three tests
 * check the failure results the client reports for a wrong key, an unreachable gateway and a GET
 * on a POST-only route.
 */
using System.Text;
using FendeNor.Core;
using FendeNor.Document.SDK;
using FendeNor.Document.SDK.Models.Doc;
using Microsoft.Extensions.Hosting;
using Xunit;

public class ClientTests
{
    const string Key = "test-key";
    /// <summary>
    /// This is initialized once, when the class is first used, so all tests share one running
    /// service.
    /// </summary>
    static readonly string Gateway = Start();

    static string Start()
    {
        // Port 0 lets the operating system pick a free port. Urls then holds the address actually
        // bound, which is why Start must run before Urls is read.
        var app = DocumentService.Build(["--urls", "http://127.0.0.1:0", "--AuthKey", Key]);
        app.Start();
        return app.Urls.First();
    }

    /// <summary>
    /// Gives tests a GET through the client's GetAsync, called from a derived class, so a test can
    /// hit a route the service maps only for POST.
    /// </summary>
    class DerivedClient(Options options) : Client(options)
    {
        public Task<Result<T>> Get<T>(string url) => GetAsync<T>(url);
    }

    static Client ClientFor(string gateway, string key = Key) => new(new Options { Gateway = gateway, AuthKey = key });

    static string Text(Result<byte[]> result)
    {
        Assert.Equal(ResultCode.Success, result.Code);
        // Latin-1 decoding maps each byte to one character, matching the stub's encoding, so field
        // text can be searched directly in the PDF.
        var text = Encoding.Latin1.GetString(result.Data);
        Assert.StartsWith("%PDF-", text);
        return text;
    }

    [Fact]
    public async Task StatementPDF_renders_the_transaction_rows()
    {
        var request = new StatementInfoRequest { AccountNumber = "4100238877" };
        request.List.Add(new TranInfo { Date = "2026-11-03", Out = "1,250.50" });

        var text = Text(await ClientFor(Gateway).StatementPDFAsync(request));

        Assert.Contains("AccountNumber: 4100238877", text);
        Assert.Contains("Out: 1,250.50", text);
    }

    [Fact]
    public async Task AccountCertificatePDF_renders_the_account_fields()
    {
        var request = new AccountCertificateInfoReqest { SellerName = "Harbor (Trading) Co." };

        var text = Text(await ClientFor(Gateway).AccountCertificatePDFAsync(request));

        // The stub escapes parentheses inside PDF string literals, so the name appears with a
        // backslash before each one.
        Assert.Contains(@"SellerName: Harbor \(Trading\) Co.", text);
    }

    [Fact]
    public async Task A_wrong_key_gives_an_error_naming_the_status()
    {
        var result = await ClientFor(Gateway, "wrong").AccountCertificatePDFAsync(new AccountCertificateInfoReqest());

        Assert.Equal(ResultCode.Error, result.Code);
        Assert.Contains("Unauthorized", result.Message);
        Assert.Null(result.Data);
    }

    [Fact]
    public async Task No_service_answering_gives_a_timeout()
    {
        // Port 1 on loopback is expected to refuse the connection. The client is expected to
        // report that as TimeOut with the message networkError, not as Error.
        var result = await ClientFor("http://127.0.0.1:1").StatementPDFAsync(new StatementInfoRequest());

        Assert.Equal(ResultCode.TimeOut, result.Code);
        Assert.Equal("networkError", result.Message);
    }

    [Fact]
    public async Task GetAsync_of_a_post_only_route_gives_an_error()
    {
        var client = new DerivedClient(new Options { Gateway = Gateway, AuthKey = Key });

        var result = await client.Get<byte[]>("/Api/Document/StatementPDF");

        Assert.Equal(ResultCode.Error, result.Code);
        Assert.Contains("MethodNotAllowed", result.Message);
    }
}
