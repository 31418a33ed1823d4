/*
 * Replaces images referenced by an HTML mail body with MIME linked resources so they travel inside
 * the message. EmbedImages, the public entry, uses BodyHtmlImages.GetImages to find the sources
 * and turns local files, and downloaded URLs when asked, into LinkedResource objects. It rewrites
 * each src to a matching cid: reference in msg.Body and adds an HTML AlternateView holding the
 * resources. The private pair ProcessEmbeddingImages and PadSrcDataImage handles inline base64
 * data images instead: one swaps each data URI for cid:MyImgN and collects the payloads, the other
 * decodes them into resources whose ContentId matches.
 */
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;
using System.Text.RegularExpressions;
using System.Collections;
using System.Text;
using System;
using System.Drawing;
using System.Collections.Generic;
using RalveLia;

namespace EmailEmbeddedImages
{
    public static class EmbeddedImages
    {
        /// <summary>
        /// Returns an empty list when the body has no quoted data images, and htmlNewBody then
        /// holds the body unchanged. Otherwise it returns one UTF-8, quoted-printable HTML view
        /// carrying one resource per data image.
        /// </summary>
        private static List<AlternateView> ProcessEmbeddingImages(string htmlEmailBody, out string htmlNewBody)
        {
            Hashtable hshAllLinkedResources;
            List<AlternateView> LstAlterView = new List<AlternateView>();

            //Object for alternate
            string HtmlNew_SrcImage = PadSrcDataImage(htmlEmailBody, out hshAllLinkedResources);
            if (hshAllLinkedResources.Count > 0)
            {
                AlternateView htmlView = AlternateView.CreateAlternateViewFromString(HtmlNew_SrcImage, Encoding.UTF8, "text/html");
                htmlView.ContentId = "htmlView";
                htmlView.TransferEncoding = System.Net.Mime.TransferEncoding.QuotedPrintable;
                foreach (DictionaryEntry orLinkedResources in hshAllLinkedResources)
                {
                    // Keys arrive from PadSrcDataImage as "index-type". For example, "0-png" gives
                    // ContentId "MyImg0" and content type "image/png", matching the cid:MyImg0
                    // written into the HTML. Because the index travels in the key, the pairing
                    // holds in whatever order the Hashtable enumerates.
                    string[] intKey_ImgType = orLinkedResources.Key.ToString().Split('-');
                    int intKey = int.Parse(intKey_ImgType[0]);
                    string imgType = intKey_ImgType[1];

                    byte[] base64 = Convert.FromBase64String(orLinkedResources.Value.ToString());

                    MemoryStream memR = new MemoryStream(base64);
                    LinkedResource lnkR = new LinkedResource(memR);
                    lnkR.ContentId = "MyImg" + intKey;
                    lnkR.TransferEncoding = System.Net.Mime.TransferEncoding.Base64;
                    lnkR.ContentType = new System.Net.Mime.ContentType("image/" + imgType);
                    htmlView.LinkedResources.Add(lnkR);

                }

                LstAlterView.Add(htmlView);
            }

            htmlNewBody = HtmlNew_SrcImage;
            return LstAlterView;
        }

        // Hashtable out parameter to hold all the image media (base64)
        private static string PadSrcDataImage(string sHtml, out Hashtable oLinkedResources)
        {
            // Each Point stores X, the index where "data:image/" starts, and Y, the index just
            // past the base64 text before its closing quote. The span from X to Y is therefore
            // exactly the data URI to replace. Only src values enclosed in quotes match the
            // pattern.
            List<Point> listPoint = new List<Point>();
            oLinkedResources = new Hashtable();
            string pattern = @"src=['""""]data:image/(.*?);base64,(.*?)['""""]";
            foreach (Match m in Regex.Matches(sHtml, pattern, RegexOptions.IgnoreCase))
            {
                if (m.Groups.Count > 2)
                {
                    string imgType = m.Groups[1].Value;// jpeg, gif
                    string base64 = m.Groups[2].Value;
                    //if last character is remoce and add ==
                    string last6chars = base64.Substring(base64.Length - 6);
                    // "%3D" is the URL-encoded "=", so a payload ending "QUJD%3D%3D" is stored as
                    // "QUJD==" for base64 decoding; only this two-pad form is converted.
                    if (base64.Length > 7 && last6chars == "%3D%3D")
                    {
                        base64 = base64.Substring(0, base64.Length - 6) + "==";
                    }

                    // The current count serves as a running index, so the first image is keyed
                    // "0-jpeg" and the second "1-png", lining up with the i used for the cid:MyImg
                    // names below.
                    oLinkedResources.Add(oLinkedResources.Count.ToString() + "-" + imgType, base64);
                    int data_imageIndex = m.Groups[1].Index - "data:image/".Length;
                    int base64End;

                    base64End = m.Groups[2].Index + m.Groups[2].Length;

                    Point TuplePoints = new Point(data_imageIndex, base64End);
                    listPoint.Add(TuplePoints);
                }
            }
            string newSHTML = "";
            //Replace the src="data:image/.....==" with src="cid:MyImg0"
            if (listPoint.Count == 1) // there is only 1 <img src="data;image/jpeg;base64,999999999999888888888=="
            {
                Point TuplePoints = listPoint[0];
                string srt = sHtml.Substring(0, TuplePoints.X);
                string end = sHtml.Substring(TuplePoints.Y);
                newSHTML = srt + "cid:MyImg0" + end;
            }
            else if (listPoint.Count > 1) //there are multiple <img src="data;image/jpeg;base64,999999999999888888888=="
            {
                // Rebuilds the HTML span by span. Each pass appends the text from the previous
                // span's end, or from the body's start when i is 0, up to this span's start, then
                // "cid:MyImg" plus i. The tail after the last span is added once, on the final
                // pass. Two images give prefix + cid:MyImg0 + middle + cid:MyImg1 + tail.
                for (int i = 0; i < listPoint.Count; i++)
                {
                    Point TuplePoints = listPoint[i];
                    int data_image = TuplePoints.X;

                    if (i == 0)
                    {
                        string newCode = sHtml.Substring(0, data_image);
                        newSHTML += newCode + "cid:MyImg" + (i);
                    }
                    else
                    {
                        int oldData_Old = (listPoint[i - 1]).Y;
                        string newCode = sHtml.Substring(oldData_Old, data_image - oldData_Old);
                        newSHTML += newCode + "cid:MyImg" + i;
                        if (i == listPoint.Count - 1)
                        {
                            newSHTML += sHtml.Substring(TuplePoints.Y);
                        }
                    }
                }
            }

            // With no data images newSHTML stays empty, so the input is returned unchanged.
            if (newSHTML.Trim().Length > 0)
            {
                return newSHTML;
            }
            else
            {
                return sHtml;
            }
        }

        /// <summary>
        /// Changes msg in place by rewriting msg.Body and appending an HTML alternate view; only
        /// non-empty HTML bodies are processed. The returned LinkedResource objects and download
        /// streams are not disposed here, so the caller holds them until the message is sent. Data
        /// images found by GetImages are left as they are.
        /// </summary>
        public static List<IDisposable> EmbedImages(MailMessage msg, bool embedAll, string textBody)
        {
            List<IDisposable> objectCollection = new List<IDisposable>();

            if (msg.IsBodyHtml && msg.Body.Length > 0)
            {
                List<BodyHtmlImages> images = BodyHtmlImages.GetImages(msg.Body);
                List<LinkedResource> linkedResources = new List<LinkedResource>();
                foreach (BodyHtmlImages image in images)
                {
                    if (image.type == ImageSrcType.local)
                    {
                        try
                        {
                            LinkedResource resource = new LinkedResource(image.path, image.mediaType);

                            linkedResources.Add(resource);
                            // The content type is reset from the file's extension, so
                            // "C:\img\logo.png" gets "image/png" rather than the jpeg/tiff/gif
                            // guess. The ContentId is a fresh GUID plus the file name, which keeps
                            // two files with the same name apart.
                            resource.ContentType = new ContentType("image/" + Path.GetExtension(image.path).TrimStart(new[] { '.' }));
                            resource.ContentId = Guid.NewGuid().ToString() + "@" + Path.GetFileName(image.path);
                            Uri fileUri;
                            // A path can appear in the HTML as a file URI, with forward slashes,
                            // or as written, and all three spellings are replaced by the same cid
                            // reference. Any failure here, such as an unreadable file, is
                            // swallowed; that image keeps its original src and gets no resource.
                            if (Uri.TryCreate(image.path, UriKind.Absolute, out fileUri) && fileUri.IsFile)
                            {
                                msg.Body = msg.Body.Replace(fileUri.AbsoluteUri, "cid:" + resource.ContentId);
                            }
                            msg.Body = msg.Body.Replace(image.path.Replace('\\', '/'), "cid:" + resource.ContentId);
                            msg.Body = msg.Body.Replace(image.path, "cid:" + resource.ContentId);
                            objectCollection.Add(resource);
                        }
                        catch
                        {
                        }
                    }

                    // Remote images are fetched only when embedAll is true. The reference is
                    // replaced with the resource's ContentId, which LinkedResource generates when
                    // read if none was set. A failed download leaves the URL in the body.
                    if (image.type == ImageSrcType.url && embedAll)
                    {
                        try
                        {
                            using (WebClient client = new System.Net.WebClient())
                            {
                                MemoryStream stream = new MemoryStream(client.DownloadData(image.path));
                                LinkedResource resource = new LinkedResource(stream, image.mediaType);

                                linkedResources.Add(resource);
                                msg.Body = msg.Body.Replace(image.path, "cid:" + resource.ContentId);
                                objectCollection.Add(resource);
                                objectCollection.Add(stream);
                            }
                        }
                        catch
                        {
                        }
                    }
                }

                AlternateView view = null;
                // The view is built from the already rewritten body, so its cid references match
                // the resources added next.
                view = AlternateView.CreateAlternateViewFromString(msg.Body, null, "text/html");
                foreach (LinkedResource resource in linkedResources)
                {
                    try
                    {
                        view.LinkedResources.Add(resource);
                    }
                    catch
                    {
                    }
                }

                if (view != null)
                {
                    msg.AlternateViews.Add(view);
                }
            }

            return objectCollection;
        }
        static char[] splitChars = new char[] { ';' };

    }

}
