// Stands in for the Vintasoft imaging SDK: font files for PDF drawing, found through PDFsharp's
// font resolver (fontconfig or the DejaVu fonts where Windows fonts are missing).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using PdfSharp.Fonts;

namespace Vintasoft.Imaging.Pdf
{
    internal class StandInFontResolver : IFontResolver
    {
        static readonly Dictionary<string, string> files = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        static readonly object sync = new object();

        internal static void Install()
        {
            lock (sync)
            {
                if (GlobalFontSettings.FontResolver == null)
                    GlobalFontSettings.FontResolver = new StandInFontResolver();
                else if (!(GlobalFontSettings.FontResolver is StandInFontResolver) && GlobalFontSettings.FallbackFontResolver == null)
                    GlobalFontSettings.FallbackFontResolver = new StandInFontResolver();
            }
        }

        /// <summary>Registers a TrueType file and returns the face name that PDFsharp resolves to it.</summary>
        internal static string Register(string path)
        {
            string face = "file:" + Path.GetFullPath(path);
            lock (sync)
                files[face] = face.Substring(5);
            return face;
        }

        /// <summary>The file of a family: fontconfig where present, else the Windows fonts folder, else DejaVu.</summary>
        internal static string FindFile(string family, bool bold, bool italic)
        {
            try
            {
                var psi = new ProcessStartInfo("fc-match", "-f %{file} \"" + family + (bold ? ":bold" : "") + (italic ? ":italic" : "") + "\"")
                { UseShellExecute = false, RedirectStandardOutput = true, CreateNoWindow = true };
                using (Process p = Process.Start(psi))
                {
                    string f = p.StandardOutput.ReadToEnd().Trim();
                    p.WaitForExit();
                    if (f.Length > 0 && File.Exists(f))
                        return f;
                }
            }
            catch
            {
            }
            string win = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "arial" + (bold ? "bd" : "") + (italic ? "i" : "") + ".ttf");
            if (File.Exists(win))
                return win;
            string dejavu = "/usr/share/fonts/truetype/dejavu/DejaVuSans" + (bold || italic ? "-" : "") + (bold ? "Bold" : "") + (italic ? "Oblique" : "") + ".ttf";
            return dejavu;
        }

        static readonly HashSet<string> othersFaces = new HashSet<string>();

        /// <summary>Families of another resolver set beside this one (the fallback) stay with it.</summary>
        public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
        {
            IFontResolver other = GlobalFontSettings.FallbackFontResolver;
            if (other != null && other != this && !(other is StandInFontResolver) && !files.ContainsKey(familyName))
            {
                FontResolverInfo info = other.ResolveTypeface(familyName, isBold, isItalic);
                if (info != null)
                {
                    lock (sync)
                        othersFaces.Add(info.FaceName);
                    return info;
                }
            }
            lock (sync)
            {
                if (files.ContainsKey(familyName))
                    return new FontResolverInfo(familyName);
                string face = "file:" + FindFile(familyName, isBold, isItalic);
                files[face] = face.Substring(5);
                return new FontResolverInfo(face);
            }
        }

        public byte[] GetFont(string faceName)
        {
            if (othersFaces.Contains(faceName))
                return GlobalFontSettings.FallbackFontResolver.GetFont(faceName);
            string path;
            lock (sync)
                path = files.ContainsKey(faceName) ? files[faceName] : faceName.Substring(faceName.IndexOf(':') + 1);
            return File.ReadAllBytes(path);
        }
    }
}
