/*
 * Finds the src value of each img tag in an HTML string and sorts it into one of three kinds: a
 * web URL, an inline base64 data image, or a local file. For each one it records the path, the
 * extension and a MIME type. GetImages runs a lookbehind regex over the HTML and builds one
 * instance for each http/https or data:image source. Any other source is parsed as an absolute URI
 * and kept only when its local path exists as a file. The path constructor takes the extension
 * from the last dot and then sets mediaType from it.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.IO;


namespace RalveLia
{
    

    class BodyHtmlImages
    {
        public ImageSrcType type = ImageSrcType.none;
        public string path = "";
        public string ext = "";
        public string dataImage = "";
        /// <summary>
        /// SetMediaType resets this to image/jpeg before matching, so jpeg is the fallback for
        /// every unknown extension.
        /// </summary>
        public string mediaType = "image/jpeg";
        public BodyHtmlImages()
        {
        }
        public BodyHtmlImages(ImageSrcType type, string path)
        {
            this.type = type;
            this.path = path;
            int lastIndexOf = path.LastIndexOfAny(new char[] { '.' });
            // A missing dot (-1) or a leading dot (0) leaves ext empty, so the media type falls
            // back to jpeg; "C:\pics\a.gif" gives ext "gif" and mediaType image/gif.
            if (lastIndexOf > 0)
            {
                ext = path.Substring(lastIndexOf + 1);
            }
            SetMediaType("." + ext);
        }

        /// <summary>
        /// Matching is exact and case-sensitive, so ".TIF" or ".png" yields image/jpeg.
        /// </summary>
        public void SetMediaType(string @extension)
        {
            mediaType = "image/jpeg";
            if (@extension == ".tif")
            {
                mediaType = "image/tiff";
            }
            if (@extension == ".gif")
            {
                mediaType = "image/gif";
            }
        }

        public BodyHtmlImages(ImageSrcType type)
        {
            this.type = type;
            path = "";
        }

        internal static List<BodyHtmlImages> GetImages(string html)
        {
            List<string> imageUrlList = new List<string>();
            List<BodyHtmlImages> retval = new List<BodyHtmlImages>();

            string srcData = html;
            // Only double-quoted src values match, and the match excludes the closing quote.
            for (System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(html, "(?<=<img.*?src=\")[^\"]*", System.Text.RegularExpressions.RegexOptions.IgnoreCase); match.Success; match = match.NextMatch())
            {
                string imgSrcVal = match.Value;
                BodyHtmlImages img = null;
                int iOfHttp = imgSrcVal.ToLower().IndexOf("http:/", 0);
                int iOfHttps = imgSrcVal.ToLower().IndexOf("https:/", 0);
                int iOfData = imgSrcVal.ToLower().IndexOf("data:image", 0);
                bool bLocal = true;

                if (iOfHttp >= 0 || iOfHttps >= 0 || iOfData >= 0)
                {
                    if (iOfHttp >= 0 || iOfHttps >= 0)
                    {
                        img = new BodyHtmlImages(ImageSrcType.url, imgSrcVal);
                    }
                    // Tested after the URL check, so a value containing both "http:/" and
                    // "data:image" ends up as dataImage.
                    if (iOfData >= 0)
                    {
                        img = new BodyHtmlImages(ImageSrcType.dataImage);
                        // Because the match has no closing quote, the $ alternative ends the
                        // base64 group at the string end; ext gets the subtype (e.g. "png") but
                        // mediaType stays image/jpeg.
                        string sPattern = "data:image/(.*?);base64,(.*?)(?:['\"\"]|$)";//busco los src
						MatchCollection mc = Regex.Matches(imgSrcVal, sPattern, RegexOptions.IgnoreCase);
						if (mc.Count > 0)
						{
							if (mc[0].Groups.Count > 2)
							{
								// [1] = image type
								// [2] = Base 64 string
								string data1 = mc[0].Groups[1].Value;
								string data2 = mc[0].Groups[2].Value;
								img.ext = data1;
								img.dataImage = data2;
							}
						}
                    }
                    // Added even when the data pattern fails to match, leaving dataImage empty.
                    retval.Add(img);
                    bLocal = false;
                }
                if (bLocal)
                {
                    Uri uri;
                    // Relative src values fail to parse as absolute URIs and are dropped silently.
                    if (System.Uri.TryCreate(imgSrcVal, UriKind.Absolute, out uri))
                    {
                        string imgLocalPath = System.Uri.UnescapeDataString(uri.LocalPath);
                        img = new BodyHtmlImages(ImageSrcType.local, imgLocalPath);
                        // UnescapeDataString above turns escapes such as %20 into spaces, and
                        // sources whose files do not exist are left out of the result.
                        if (System.IO.File.Exists(imgLocalPath))
                            retval.Add(img);
                    }
                }
            }
            return retval;
        }
    }
}
