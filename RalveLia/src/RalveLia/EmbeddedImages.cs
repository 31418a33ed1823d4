using System;
using System.Text;
using System.Net.Mail;
using System.Net.Mime;

using System.IO;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace RalveLia
{
    /// <summary>
    /// Clase de utilidad para embeber imagenes en correos
    /// </summary>
    class EmbeddedImages
    {

        /// <summary>
        /// Procesa las imagenes embebidas en base64 como 'miimagen.jpg' al codigo 'cid:imagen1' embebido y
        /// retorna un objeto de AlternateView para usar en MailMessage.AlternateViews.Add(objAlternateView)
        /// </summary>
        /// <param name="htmlEmailBody">cuerpo o body del mensaje en html</param>
        /// <param name="htmlNewBody">resultado de salida del html con embeded images</param>
        /// <returns>lista de AlternateView de las  imagenes embebidas</returns>
        public List<AlternateView> ProcessEmbeddingImages(string htmlEmailBody, out string htmlNewBody)
        {

            Hashtable oLinkedResources;
            List<AlternateView> oLstAlternateViews = new List<AlternateView>();

            // PadSrcDataImage swaps every quoted data:image src for cid:MyImgN and fills the table
            // with "N-type" keys mapped to their base64 text.
            string htmlNew = PadSrcDataImage(htmlEmailBody, out oLinkedResources);   //proceso el html para padear src="
            // With no data images, an empty list is returned and htmlNewBody is the input
            // unchanged.
            if (oLinkedResources.Count > 0)//ecuentro imagenes embebidas
            {
                //ya preparado el body se lo paso a una alternateView para permitir adicionar imagenes
                AlternateView avHtmlBody = AlternateView.CreateAlternateViewFromString(htmlNew, Encoding.UTF8, "text/html");
                avHtmlBody.ContentId = "htmlView";
                avHtmlBody.TransferEncoding = System.Net.Mime.TransferEncoding.QuotedPrintable;
                //imagenes que van embebidas deben ir con ese formato
                foreach (DictionaryEntry oLinkedImages in oLinkedResources)
                {
                    string sContentId = (string)oLinkedImages.Key;
                    // Hashtable enumeration does not follow insertion order, so the index is read
                    // back from the key; only the text up to a second '-' is kept as the subtype.
                    string[] arrgContentId = sContentId.Split('-');
                    int indexImage = int.Parse(arrgContentId[0]);
                    string ext = arrgContentId[1];
                    string sBase64 = (string)oLinkedImages.Value;
                    // Invalid base64 throws FormatException here, and nothing in this method
                    // catches it.
                    LinkedResource linkedImage = new LinkedResource(new MemoryStream(Convert.FromBase64String(sBase64)));
                    // Must equal the cid:MyImgN written into the html for the same N, or the image
                    // is not linked.
                    linkedImage.ContentId = "MyImg" + indexImage.ToString();
                    linkedImage.TransferEncoding = System.Net.Mime.TransferEncoding.Base64;
                    linkedImage.ContentType = new System.Net.Mime.ContentType("image/" + ext);
                    avHtmlBody.LinkedResources.Add(linkedImage);
                }
                oLstAlternateViews.Add(avHtmlBody);
            }
            htmlNewBody = htmlNew;
            return oLstAlternateViews;
        }
        /// <summary>
        /// Reemplaza src="data:image/png;base64, por src:"cid:myimag1" para ser embebidas en el mail y retorna modificado en html
        /// padeado con 'cid:' para que la readingview pueda leerlo....
        /// </summary>
        /// <param name="sHtml"></param>
        /// <param name="oLinkedResources"></param>
        /// <returns>html enviado con 'cid:' en las imagenes embebidas...</returns>
        private string PadSrcDataImage(string sHtml, out Hashtable oLinkedResources)
        {
            // Each Point holds X = start of "data:image/" and Y = end of the base64 text, where
            // the closing quote sits.
            List<Point> oLStPointDataImage = new List<Point>();//separador del src="data:image/png;base64, y usado en el split
            oLinkedResources = new Hashtable();
            //patron a buscar
            string sPattern = "src=['\"\"]data:image/(.*?);base64,(.*?)['\"\"]";//busco los src
            //inicio la busqueda
            MatchCollection oCollectionImageMatch = Regex.Matches(sHtml, sPattern, RegexOptions.IgnoreCase);
            foreach (Match oImageMatch in oCollectionImageMatch)
            {
                //comienza el grupo de coincidencia o el grupo 0 (no grupo)  inserta el 'cid:'        
                if (oImageMatch.Groups.Count > 2)
                {

                    string sImageType = oImageMatch.Groups[1].Value;//defino el tipo de imagen
                    string sBase64 = oImageMatch.Groups[2].Value;//capturo la cadena base 64 
                    // The "==" padding may arrive URL-encoded; only a trailing "%3D%3D" on a
                    // string longer than 7 characters is restored, e.g. "AAAA%3D%3D" becomes
                    // "AAAA==".
                    string finString = sBase64.Length >= 6 ? sBase64.Substring(sBase64.Length - 6) : sBase64;
                    if (sBase64.Length > 7 && finString== "%3D%3D")//la cadena base64 puede venir con %3D%3D: lo reemplazo por el igual ==
                    {
                        sBase64 = sBase64.Substring(0, sBase64.Length - 6) + "==";
                    }
                    //inserto las imagenes ...
                    oLinkedResources.Add(oLinkedResources.Count.ToString() + "-" + sImageType, sBase64);
                    //padeo el punto de busqueda y final de busqueda y parto la cadena para 
                    int i = oImageMatch.Groups[1].Index - "data:image/".Length;//resto porque quiero partir antes de data:image/
                    int j = oImageMatch.Groups[2].Index + oImageMatch.Groups[2].Length;
                    Point pIndexStop = new Point(i, j);
                    //ingreso 
                    oLStPointDataImage.Add(pIndexStop);
                }
            }
            string sNewHtml = "";
            if (oLStPointDataImage.Count == 1)//si solo tiene una imagen
            {
                Point pDataImage = oLStPointDataImage[0];//busco la posicion de inicio y final
                string sPrevPart = sHtml.Substring(0, pDataImage.X);//inicio hasta data:image
                string sNextPart = sHtml.Substring(pDataImage.Y);
                sNewHtml = sPrevPart + "cid:MyImg0" + sNextPart;//el cid crea la relacion a la imagen embebida
            }
            else if (oLStPointDataImage.Count > 1)//mas de una imagen
            {
                // Text before the first image, each gap between images and the tail after the last
                // are copied in order; the tail is added only on the last pass.
                for (int i = 0; i < oLStPointDataImage.Count; i++)
                {
                    Point pDataImage = oLStPointDataImage[i];
                    int iStartIndex = pDataImage.X;
                    if (i == 0)//primera vez
                    {
                        string sPrimerPart = sHtml.Substring(0, iStartIndex);
                        sNewHtml = sNewHtml + sPrimerPart + "cid:MyImg" + i.ToString();//padeo con cid la variable destino
                    }
                    else
                    {
                        int prevPointStop = oLStPointDataImage[i - 1].Y;
                        string onwWayToNextImg = sHtml.Substring(prevPointStop, iStartIndex - prevPointStop);//me lo copio igual....
                        sNewHtml = sNewHtml + onwWayToNextImg + "cid:MyImg" + i.ToString();
                        if (i == oLStPointDataImage.Count - 1)
                        {
                            sNewHtml += sHtml.Substring(pDataImage.Y);//me copio la parte final
                        }
                    }
                }
            }
            // An empty result means no image was found, so the input is returned as is.
            return sNewHtml.Trim().Length > 0 ? sNewHtml : sHtml;
        }



        /// <summary>
        /// Local-file images become linked resources referenced by cid, then inline base64 images
        /// are converted by ProcessEmbeddingImages.
        /// </summary>
        private void PrepareSmtpMsg(MailMessage msg, bool embedAll)
        {
            if (msg.IsBodyHtml && msg.Body.Length > 0)
            {
                List<BodyHtmlImages> images = BodyHtmlImages.GetImages(msg.Body);
                List<LinkedResource> imgs = new List<LinkedResource>();

                foreach (BodyHtmlImages image in images)
                {
                    if (image.type == ImageSrcType.local)
                    {
                        try
                        {
                            // If the resource cannot be created from the file, the exception is
                            // ignored and that src keeps its path.
                            LinkedResource lr = new LinkedResource(image.path, image.mediaType);
                            imgs.Add(lr);
                            // Replace hits every occurrence of the path in the body, not only
                            // inside src attributes.
                            Uri fileUri;
                            if (Uri.TryCreate(image.path, UriKind.Absolute, out fileUri) && fileUri.IsFile)
                            {
                                msg.Body = msg.Body.Replace(fileUri.AbsoluteUri, "cid:" + lr.ContentId);
                            }
                            msg.Body = msg.Body.Replace(image.path.Replace('\\', '/'), "cid:" + lr.ContentId);
                            msg.Body = msg.Body.Replace(image.path, "cid:" + lr.ContentId);
                        }
                        catch (System.Exception)
                        {

                        }
                    }
                }

                AlternateView av1 = null;
                // Built from the body before data images are converted, so this view still carries
                // inline base64 src values; it is added only when ProcessEmbeddingImages
                // returns no views.
                av1 = AlternateView.CreateAlternateViewFromString(msg.Body, System.Text.Encoding.UTF8, "text/html");
                foreach (LinkedResource img in imgs)
                {
                    try
                    {
                        av1.LinkedResources.Add(img);
                    }
                    catch (System.Exception)
                    {


                    }
                }

                string newMsgBody = "";
                List<AlternateView> Views = ProcessEmbeddingImages(msg.Body, out newMsgBody);
                if (Views.Count > 0)
                {
                    msg.Body = newMsgBody;
                    foreach (AlternateView aV in Views)
                    {
                        foreach (LinkedResource img in imgs)
                        {
                            aV.LinkedResources.Add(img);
                        }
                        msg.AlternateViews.Add(aV);
                    }
                }
                else if (av1 != null)
                {
                    msg.AlternateViews.Add(av1);
                }
            }
        }

        static char[] splitChars = new char[] { ';' };
    }
}
