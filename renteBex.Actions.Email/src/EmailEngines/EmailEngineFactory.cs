/*
 * Maps an engine name, compared case-insensitively, to an IEmailEngine. "outlook" and "mapi" get
 * their engine plus the parent window handle, "lotus" or "notes" get a LotusEngine without one,
 * and any other name yields null.
 */
using System;

namespace EmailEngines
{
    public static class EmailEngineFactory
    {
        public static IEmailEngine GetInstance(string name, IntPtr hwndParent)
        {
            IEmailEngine engine = null;

            if (name.ToLower() == "outlook")
            {
                engine = new OutlookEngine();
                engine.HwndParent = hwndParent;
            }
            else if (name.ToLower() == "mapi")
            {
                engine = new MAPI.MAPIEngine();
                engine.HwndParent = hwndParent;
            }
            else if (name.ToLower()=="lotus"||name.ToLower()=="notes")
            {
                engine = new LotusEngine();
            }

            return engine;
        }

        public static IEmailEngine GetInstance(string name)
        {
            // IntPtr.Zero passes no parent window.
            return GetInstance(name, IntPtr.Zero);
        }
    }
}
