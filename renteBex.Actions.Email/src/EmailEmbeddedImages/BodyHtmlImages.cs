/*
 * Scans an HTML body for img src values and sorts each into a remote URL, an inline base64 data
 * image, or an existing local file. For each one it records the path, extension and a guessed MIME
 * type. GetImages builds the list through the constructors, which split off the extension and call
 * SetMediaType. The embedding code then reads type, path and mediaType to decide how to attach
 * each image.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;
using RalveLia;

namespace EmailEmbeddedImages
{
    internal class BodyHtmlImages
    {
        public ImageSrcType type;
        public string path = "", ext = "";
        public string dataImage="";
        public string mediaType = "image/jpeg";
        public BodyHtmlImages()
        {
        }

        public BodyHtmlImages(ImageSrcType type, string path)
        {
            this.type = type;
            this.path = path;
            // The extension is the text after the last dot, so "images/logo.gif" gives ext "gif"
            // and mediaType "image/gif"; with no dot, or a dot only at index 0, ext stays empty
            // and the type falls back to jpeg.
            int lastDotIndex = path.LastIndexOfAny(new[] { '.' });
            if (lastDotIndex > 0)
            {
                ext = path.Substring(lastDotIndex + 1);
            }

            SetMediaType("." + ext);
        }

        /// <summary>
        /// The type is reset to jpeg first, so a second call never keeps an earlier type; the
        /// comparison is exact and case-sensitive, so ".GIF" or ".png" also end up as jpeg.
        /// </summary>
        public void SetMediaType(string extension)
        {
            mediaType = "image/jpeg";
            if (extension == ".tif")
            {
                mediaType = "image/tiff";
            }

            if (extension == ".gif")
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
            List<BodyHtmlImages> list = new List<BodyHtmlImages>();
            // The lookbehind only finds double-quoted src values after "<img" on the same line,
            // because "." does not match a newline; each value stops before the next double quote.
            for (Match m = Regex.Match(html, @"(?<=<img.*?src=\"")[^\""]*", RegexOptions.IgnoreCase);
                m.Success;
                m = m.NextMatch())
            {
                string v = m.Value;
                BodyHtmlImages img = null;
                int a = v.ToLower().IndexOf("http:/", 0);
                int b = v.ToLower().IndexOf("https:/", 0);
                int c = v.ToLower().IndexOf("data:image", 0);
                bool isLocal = true;
                if (a >= 0 || b >= 0 || c >= 0)
                {
                    if (a >= 0 || b >= 0)
                    {
                        img = new BodyHtmlImages(ImageSrcType.url, v);
                    }

                    // This check runs after the URL check, so a value that contains both becomes a
                    // dataImage. The value holds no quote, so group 2 runs to its end. ext takes
                    // the subtype, such as "png", while mediaType stays "image/jpeg".
                    if (c >= 0)
                    {
                        img = new BodyHtmlImages(ImageSrcType.dataImage);
                        string patternExt = @"data:image/(.*?);base64,(.*?)(?:['""""]|$)";
                        MatchCollection m2 = Regex.Matches(v, patternExt, RegexOptions.IgnoreCase);
                        if (m2.Count > 0 && m2[0].Groups.Count > 2)
                        {
                            string ii = m2[0].Groups[1].Value;
                            string str = m2[0].Groups[2].Value;
                            img.ext = ii;
                            img.dataImage = str;
                        }
                    }

                    list.Add(img);
                    isLocal = false;
                }

                // Any other value is read as a file path or file URI, and is kept only if that
                // file exists; a relative value is skipped.
                Uri uri;
                if (isLocal && Uri.TryCreate(v, UriKind.Absolute, out uri))
                {
                    string path = Uri.UnescapeDataString(uri.LocalPath);
                    img = new BodyHtmlImages(ImageSrcType.local, path);
                    if (File.Exists(path))
                    {
                        list.Add(img);
                    }
                }
            }

            return list;
        }
    }
}
