/*
 * Sends JSON requests to a document service and returns each response as a Result<T> without
 * throwing. GetAsync and PostAsync build a request URL from the Gateway option followed by the
 * path, and add the AuthKey as the Authorization header. Both then pass the request to
 * ExecuteAsync, which maps transport errors and missing data to failures and logs them when a
 * logger is supplied.
 */
using Microsoft.Extensions.Logging;
using RestSharp;
using RestSharp.Serializers.NewtonsoftJson;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FendeNor.Core;
using FendeNor.Document.SDK.Models;
using FendeNor.Document.SDK.Models.Doc;

namespace FendeNor.Document.SDK
{
    public class Client
    {
        private readonly Options _options;
        private readonly ILogger _logger;
        private readonly RestClient _restClient;
        public Client(Options options, ILogger logger = null)
        {
            _options = options;
            _logger = logger;

            // One RestClient is created per Client and shared by all calls, with an overall limit
            // of 30000 ms.
            _restClient = new RestClient(new RestClientOptions { MaxTimeout = 30000 })
                .UseNewtonsoftJson();
        }

        private RestClient GetClient()
        {
            return _restClient;
        }

        private async Task<Result<T>> ExecuteAsync<T>(RestRequest req)
        {
            try
            {
                var rs = await GetClient().ExecuteAsync<Result<T>>(req);
                if (!rs.IsSuccessful)
                {
                    // A status of 0 means no HTTP response arrived, so it is reported as TimeOut
                    // rather than Error.
                    if (rs.StatusCode == 0)
                    {
                        return Result.Failure<T>(ResultCode.TimeOut, "networkError");
                    }
                    // Thrown only to reach the catch below, which logs it and returns an Error
                    // failure with this message.
                    throw new Exception(
                        $"[{rs.StatusCode}]{rs.ErrorMessage}");
                }

                if (rs.Data == null) throw new Exception($"文档接口数据获取失败");
                return rs.Data;
            }
            catch (Exception ex)
            {
                _logger?.LogError(ex, $"文档接口调用失败");
                return Result.Failure<T>(ResultCode.Error, $"文档接口异常:{ex.Message}");
            }
        }

        protected async Task<Result<T>> GetAsync<T>(string url, int timeout = 10 * 1000)
        {
            // The path is appended with no separator handling, so a Gateway ending in "/" plus
            // "/Api/..." gives "//".
            RestRequest req = new RestRequest($"{_options.Gateway}{url}", Method.Get)
            {
                Timeout = timeout
            };
            req.AddOrUpdateHeader("Authorization", _options.AuthKey);
            return await ExecuteAsync<T>(req);
        }
        protected async Task<Result<T>> PostAsync<T>(string url, object data = null, Dictionary<string, string> headers = null)
        {

            RestRequest req = new RestRequest($"{_options.Gateway}{url}", Method.Post);
            if (headers != null)
            {
                foreach (var header in headers)
                {
                    req.AddOrUpdateHeader(header.Key, header.Value);
                }
            }

            // This is set after the caller's headers, so it replaces any Authorization value
            // passed in.
            req.AddOrUpdateHeader("Authorization", _options.AuthKey);
            if (data != null)
            {
                req.AddJsonBody(data);
            }
            return await ExecuteAsync<T>(req);
        }

        public async Task<Result<byte[]>> StatementPDFAsync(StatementInfoRequest request)
        {
            // Newtonsoft reads a base64 JSON string into byte[], so the PDF arrives as base64
            // inside the Result.
            return await PostAsync<byte[]>("/Api/Document/StatementPDF", request);
        }

        public async Task<Result<byte[]>> AccountCertificatePDFAsync(AccountCertificateInfoReqest request)
        {
            return await PostAsync<byte[]>("/Api/Document/AccountCertificatePDF", request);
        }
    }

    public class Options
    {
        public string Gateway { get; set; }
        public string AuthKey { get; set; }
    }
}
