/*
 * Parsed form of one bracketed template token: a name plus comma-separated arguments. ToString
 * rebuilds the bracketed text, which FileRenamer searches for and replaces.
 */
using System.Collections.Generic;

namespace Grinder.Renamer
{
  class Token
  {
    private readonly List<string> _arguments= new List<string>();

    public string Name { get; set; }
    public IList<string> Arguments
    {
      get { return _arguments; }
    }

    public Token(string token)
    {
      string[] tokenParts = token.Split(RenamerConstants.ArgumentDelim);
      // Only the first segment after a colon becomes arguments, so "date:HH:mm" keeps just "HH"
      // and the rebuilt "[date:HH]" no longer matches the template text.
      Name = tokenParts[0];
      if (tokenParts.Length > 1)
      {
        string[] args = tokenParts[1].Split(RenamerConstants.MultiArgDelim);
        foreach (string arg in args)
        {
          _arguments.Add(arg);
        }
      }
    }

    public override string ToString()
    {
        string str = RenamerConstants.LeftDelim + Name;
        if (_arguments.Count > 0)
        {
            str += RenamerConstants.ArgumentDelim;
            foreach (string arg in Arguments)
            {
                str += arg + RenamerConstants.MultiArgDelim;
            }
        }
        // Removes the comma added after the last argument.
        str = str.Trim(RenamerConstants.MultiArgDelim) + RenamerConstants.RightDelim;

        return str;
    }
  }
}
