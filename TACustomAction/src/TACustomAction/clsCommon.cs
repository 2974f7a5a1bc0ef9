/*
 * Disposes an object when it implements IDisposable and does nothing for null or non-disposable
 * objects; DropDatabase calls it on its closed reader.
 */
using System;
using System.Data.SqlClient;
using System.Security.Cryptography;
namespace TACustomAction
{
    public class clsCommon
    {
        public static void DisposeOf(object @object)
        {
            if (@object != null)
            {
                if (@object is IDisposable)
                    ((IDisposable)@object).Dispose();
                @object = null;
            }
        }
    }
}
