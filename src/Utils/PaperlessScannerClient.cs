/*
 * Keeps link navigation inside the WebView by loading each requested URL into the same view; a
 * null view, request or URL raises an exception.
 */
using Android.Webkit;
using System;

namespace WebScanner.Utils
{
    public class PaperlessScannerClient : WebViewClient
    {
        public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view));
            }

            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            var url = request.Url;
            if (url == null)
            {
                throw new InvalidOperationException();
            }

            view.LoadUrl(url.ToString() ?? throw new InvalidOperationException());

            // Returning false leaves the WebView to handle the request itself instead of
            // cancelling it.
            return false;
        }
    }
}
