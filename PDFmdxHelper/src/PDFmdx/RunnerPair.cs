namespace PDFmdx
{
   /// <summary>
   /// RunnerPair
   /// </summary>
   internal class RunnerPair
   {
      /// <summary>
      /// The p1
      /// </summary>
      private int p1 = -1;
      /// <summary>
      /// The p2
      /// </summary>
      private int p2 = -1;

      /// <summary>
      /// Sets the pair.
      /// </summary>
      /// <param name="text">The text.</param>
      /// <returns>bool.</returns>
      internal bool SetPair(string text)
      {
         // Accepts "n" for a single page or "n-m" for a range. Both are 1-based and inclusive.
         string[] values = text.Split('-');
         // Text with more than one dash, such as "1-2-3", is rejected.
         if (values.Length < 1 || values.Length > 2)
         {
            return false;
         }

         // On failure, p1 may already hold a partly assigned value. Callers should use a false
         // result to discard the pair.
         if (!int.TryParse(values[0], out p1))
         {
            return false;
         }

         // Pages are 1-based, so 0 and negative starts are rejected.
         if (p1 < 1)
         {
            return false;
         }

         if (values.Length == 1)
         {
            // A single number is stored as a one-page range, such as "3" becoming 3 to 3.
            p2 = p1;
         }
         else
         {
            if (!int.TryParse(values[1], out p2))
            {
               return false;
            }

            // Reversed ranges such as "5-2" are rejected, and equal ends are allowed.
            if (p2 < p1)
            {
               return false;
            }
         }

         return true;
      }

      /// <summary>
      /// Checks the specified page.
      /// </summary>
      /// <param name="page">The page.</param>
      /// <returns>bool.</returns>
      internal bool Check(int page)
      {
         // The page argument is 0-based, so index 0 matches a pair that starts at 1.
         return page + 1 >= p1 && page + 1 <= p2;
      }
   }
}
