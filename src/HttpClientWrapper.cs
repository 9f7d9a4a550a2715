using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;

using WeldaLio.Bo.Core;

/// <summary>
/// Posts form values to the server through the configured proxy and keeps the reply for reading.
/// </summary>
internal sealed class HttpClientWrapper
{
    private readonly ProxySettings _proxy;
    private string _baseUrl;
    private byte[] _responseData;
    private string _responseCharSet;

    public HttpClientWrapper(ProxySettings proxy)
    {
        _proxy = proxy;
    }

    public void ChangeBaseUrl(string url)
    {
        _baseUrl = url;
    }

    /// <summary>
    /// Posts to the base URL joined with page (a null or empty page posts to the base URL itself);
    /// false on an error or a non-success status.
    /// </summary>
    public bool PostRequestToServer(IEnumerable<KeyValuePair<string, string>> values, string page)
    {
        IWebProxy webProxy = _proxy.ToWebProxy();
        var handler = new HttpClientHandler { Proxy = webProxy, UseProxy = webProxy != null };
        var url = string.IsNullOrEmpty(page) ? _baseUrl : string.Format("{0}/{1}", _baseUrl.TrimEnd('/'), page.TrimStart('/'));

        try
        {
            using (var client = new HttpClient(handler))
            using (var response = client.PostAsync(url, new FormUrlEncodedContent(values)).Result)
            {
                if (!response.IsSuccessStatusCode)
                {
                    return false;
                }

                _responseData = response.Content.ReadAsByteArrayAsync().Result;
                _responseCharSet = response.Content.Headers.ContentType == null ? null : response.Content.Headers.ContentType.CharSet;
            }
        }
        catch (Exception)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Gives the reply's bytes and the encoding of its charset (else UTF-8); false and null when there
    /// is no reply or it is longer than maxLength.
    /// </summary>
    public bool ReadPostResponse(int maxLength, out byte[] data, out Encoding encoding)
    {
        data = null;
        encoding = Encoding.UTF8;

        if (_responseData == null || _responseData.Length == 0 || _responseData.Length > maxLength)
        {
            return false;
        }

        if (!string.IsNullOrEmpty(_responseCharSet))
        {
            encoding = Encoding.GetEncoding(_responseCharSet);
        }

        data = _responseData;

        return true;
    }
}
