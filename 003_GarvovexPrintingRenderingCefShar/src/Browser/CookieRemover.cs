/*
 * Collects every cookie the browser passes to Visit and marks each one for deletion, returning
 * true so that visiting continues.
 */
using System;
using System.Collections.Generic;
using CefSharp;

namespace Garvovex.Printing.Rendering.CefSharp.Browser
{
    class CookieRemover : ICookieVisitor, IDisposable
    {      
        public readonly List<Cookie> Cookies = new List<Cookie>();

        public bool Visit(Cookie cookie, int count, int total, ref bool deleteCookie)
        {
            Cookies.Add(cookie);
            deleteCookie = true;
            return true;
        }
                               
        public void Dispose()
        {
          //method needed to allow using  
        }        
    }

}
