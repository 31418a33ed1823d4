using System.Collections.Generic;

namespace HTMLEditor.HtmlEditorControl.FrameworkExtensions.SpellCheckers.NetSpell.Dictionary.Phonetic {
  internal static class PhoneticUtility {

    #region Public Shared Methods
    /// <summary>
    /// Encodes a raw rule node and adds it to the collection
    /// </summary>
    /// <param name="ruleText">Raw test for the rule</param>
    /// <param name="rule">PhoneticRule object to add</param>
    public static void EncodeRule(string ruleText, ref PhoneticRule rule) {

      // reset all conditions on this node to off
      for (int count = 0; count < rule.Condition.Length; count++)
        rule.Condition[count] = 0;

      bool InOptional = false;
      bool EndOptional = false;
      char[] Cond = new char[200];
      int CondPos = 0;

      // Each character is either a marker (flag, priority, consume count) or a condition. A bare
      // character fills one condition position; a parenthesised group fills one position that
      // accepts any of its characters. Example: "AB(CD)" sets bit 0 on A, bit 1 on B, bit 2 on C
      // and D, leaving ConditionCount at 3.
      foreach(char ToParse in ruleText.ToCharArray()) {
        switch(ToParse) {

          // optional characters
          case '(':
            InOptional = true;
            break;
          case ')':
            EndOptional = true;
            break;

          // apply to the begining only
          case '^':
            rule.BeginningOnly = true;
            break;

          // apply to the end only
          case '$':
            rule.EndOnly = true;
            break;

          // multiple characters is consumed
          case '-':
            // Each '-' adds one, so "--" consumes two more characters.
            rule.ConsumeCount++;
            break;

          // replace mode
          case '<':
            rule.ReplaceMode = true;
            break;

          // priority levels
          case '0': case '1': case '2': case '3': case '4': case '5': case '6': case '7': case '8': case '9':
            // Only a single digit is read, and a later digit replaces an earlier one.
            rule.Priority = int.Parse(ToParse.ToString(System.Globalization.CultureInfo.CurrentUICulture));
            break;

          default:

            if (InOptional) {
              // hold the characters until we find an end optional
              Cond[CondPos] = ToParse;
              CondPos++;
            } else {
              // just set the condition
              EndOptional = true;
            }
            break;
        }

        // Markers such as '^' or '<' leave EndOptional false, so they never take a condition
        // position.
        if (EndOptional) {
          if (InOptional) {
            // set all the conditions
            for (int x = 0; x < CondPos; x++) {
              // The character code is used as the index, so Condition must be long enough for
              // every character code the rule text can hold.
              int location = (int)Cond[x];
              rule.Condition[location] = rule.Condition[location] | (1 << rule.ConditionCount);
            }
            InOptional = false;
            CondPos = 0;
          } else {
            int location = (int)ToParse;
            rule.Condition[location] = rule.Condition[location] | (1 << rule.ConditionCount);
          }

          EndOptional = false;
          rule.ConditionCount++;
        }
      }
      
    }

    #endregion

  }
}
