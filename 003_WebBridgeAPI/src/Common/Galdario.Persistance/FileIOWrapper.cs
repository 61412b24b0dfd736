/*
 * Gives the folder the running application was loaded from, the base for data subfolders.
 */
using System;

namespace Galdario.Persistance
{
    public static class FileIOWrapper
    {
        /*****************************************************************************************
         * GetExecutablePath()
         *****************************************************************************************/
        public static string GetExecutablePath()
        {
            // The value usually ends with a separator; Path.Combine accepts either form.
            return AppDomain.CurrentDomain.BaseDirectory;
        }
    }
}
