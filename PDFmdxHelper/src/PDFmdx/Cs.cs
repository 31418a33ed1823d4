/*
 * Builds and checks a hex code tied to a list of strings. Pack joins the strings, picks seven
 * character positions, and writes each as two hex digits, then a one-byte checksum: 16 hex digits
 * in all. Check reads the code from the argument starting "ID=", joins the other arguments in
 * order, and recomputes the checksum.
 */
using System;

namespace PDFmdx
{
   /// <summary>
   /// Class CS
   /// </summary>
   public class Cs
   {
      /// <summary>
      /// Packs the specified arguments.
      /// </summary>
      /// <param name="args">The arguments.</param>
      /// <returns>System.String.</returns>
      public static string Pack(string[] args)
      {
         string text = "";
         string text2 = "";
         foreach (string text3 in args)
         {
            text += text3;
         }
         Random random = new Random((int)DateTime.Now.Ticks);
         byte b = 0;
         int num = 0;
         for (int j = 0; j < 7; j++)
         {
            num += random.Next();
            // Reducing by the length keeps the position inside the text, and an empty join throws
            // DivideByZeroException.
            num %= text.Length;
            num %= 256;
            // Byte addition wraps; for text "AB" at j=0, position 1 adds 66.
            b += (byte)(text[num] + j);
            text2 += ((byte)num).ToString("X").PadLeft(2, '0');
         }
         text2 += ((byte)b).ToString("X").PadLeft(2, '0');
         return text2;
      }

      /// <summary>
      /// Checks the specified arguments.
      /// </summary>
      /// <param name="args">The arguments.</param>
      /// <returns>bool.</returns>
      public static bool Check(string[] args)
      {
         string text = "";
         string text2 = "";
         foreach (string text3 in args)
         {
            if (text3.Substring(0, 3) == "ID=")
            {
               text = text3.Substring(3);
            }
            else
            {
               text2 += text3;
            }
         }
         byte b = 0;
         for (int j = 0; j < 7; j++)
         {
            int index = Int32.Parse(text.Substring(2 * j, 2), System.Globalization.NumberStyles.HexNumber);
            b += (byte)(text2[index] + j);
         }
         // The last two digits must match the recomputed sum written as uppercase hex.
         return (text.Substring(14) == ((byte)b).ToString("X").PadLeft(2, '0'));
      }

   }
}
