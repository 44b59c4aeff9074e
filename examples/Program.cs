// Usage: dotnet run -- GATEWAY KEY  (for instance http://127.0.0.1:5080 demo-key)
using FendeNor.Core;
using FendeNor.Document.SDK;
using FendeNor.Document.SDK.Models.Doc;
using Newtonsoft.Json;

// Builds one account's statement with three transaction rows and derives a certificate request
// from it. It asks the gateway named by the first argument for both PDFs, using the key in the
// second argument, and saves each result to disk. With fewer than two arguments, this line throws
// IndexOutOfRangeException.
var client = new Client(new Options { Gateway = args[0], AuthKey = args[1] });
var statement = new StatementInfoRequest
{
    GenerationDate = "2026-12-13",
    SellerName = "Harbor Trading Co.",
    SellerAddress = "12 Quay Street, Boston, MA 02110",
    Currency = "USD",
    ABA = "011000138",
    AccountNumber = "4100238877",
    AccountCreateDate = "2025-03-01",
    List =
    {
        new TranInfo { Date = "2026-11-03", Currency = "USD", In = "5,000.00", Out = "0.00", AccountBalance = "5,000.00" },
        new TranInfo { Date = "2026-11-17", Currency = "USD", In = "0.00", Out = "1,250.50", AccountBalance = "3,749.50" },
        new TranInfo { Date = "2026-12-01", Currency = "USD", In = "820.00", Out = "0.00", AccountBalance = "4,569.50" }
    }
};
// The certificate is for the same account: its fields are the statement's, less the rows.
var certificate = JsonConvert.DeserializeObject<AccountCertificateInfoReqest>(JsonConvert.SerializeObject(statement));

Save("statement.pdf", await client.StatementPDFAsync(statement));
Save("certificate.pdf", await client.AccountCertificatePDFAsync(certificate));

static void Save(string path, Result<byte[]> result)
{
    // A failed call leaves no file, but it still gets a line reporting its code, its message and 0
    // bytes.
    if (result.Data != null) File.WriteAllBytes(path, result.Data);
    Console.WriteLine($"{path}: {result.Code} {result.Message} {result.Data?.Length ?? 0} bytes");
}
