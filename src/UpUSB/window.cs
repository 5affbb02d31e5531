/*
 * Holds a window handle, its title and its minimized and maximized flags; the parameterless
 * constructor gives a zero handle, an empty title and both flags false.
 */
using System;

namespace UpUSB
{
    class window
    {
        public IntPtr handle;
        public string title;
        public bool isminimized;
        public bool ismaximized;

        public window()
        {
            handle = IntPtr.Zero;
            title = "";
            isminimized = false;
            ismaximized = false;
        }

        public window(IntPtr handle, string title, bool isminimized, bool ismaximized)
        {
            this.handle = handle;
            this.title = title;
            this.isminimized = isminimized;
            this.ismaximized = ismaximized;
        }
    }
}
