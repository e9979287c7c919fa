/*
 * Plain value structs for an API error: code, status, title, detail, meta, and a Source with
 * pointer and parameter.
 */
using System;

namespace QuadaVia.SecondChance.MainDialogAndWebappClient
{
    public struct APIError { 
        public String   Code;
        public String   Status;
        public String   Title;
        public String   Detail;
        public Source   Src;
        public String   Meta;
    }//
    public struct Source { 
        public String Pointer;
        public String Parameter;
    }
}
