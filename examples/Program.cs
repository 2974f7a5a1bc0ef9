/*
 * Runs one of three demonstrations, chosen by the first argument, and returns an exit code: 0
 * after a finished demo, 1 for a missing or unknown argument, 2 when the installer throws. The
 * value demo feeds a fixed set of mixed inputs through each clsCheckDBNull converter. The key demo
 * passes the result of gcu into gcd, then both into gpr and gpo with matching and non-matching
 * inputs. The install demo fills an InstallContext before it calls Install.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using dnlib64;
using TACustomAction;
using TAClientCommon;

namespace Examples
{
    /// <summary>One short example for each small part: read-values reads values, licence-keys makes and checks licence keys, install runs the installer's part.</summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // When args is empty, the switch gets the empty string, which falls to the usage
            // branch instead of reading a missing args[0].
            switch (args.Length > 0 ? args[0] : "")
            {
                case "read-values": ReadValues(); return 0;
                case "licence-keys": MakeKeys(); return 0;
                case "install": return Install(args);
                default: Console.WriteLine("usage: Examples.exe read-values|licence-keys|install [TARGETSITE=.. TARGETVDIR=.. DATABASESERVERDATA=..]"); return 1;
            }
        }

        static void ReadValues()
        {
            // The inputs are null, DBNull, a numeric string, a padded non-numeric string and a
            // DateTime, so every converter is shown on each kind of value.
            foreach (object value in new object[] { null, DBNull.Value, "12.5", " abc ", new DateTime(2026, 12, 13) })
            {
                Console.WriteLine("{0,-12} ToStr='{1}' ToDbl={2} ToInt={3} ToBool={4} ToDate={5:yyyy-MM-dd}",
                    value == null ? "null" : value is DBNull ? "DBNull" : "'" + value + "'",
                    clsCheckDBNull.ToStr(value), clsCheckDBNull.ToDbl(value), clsCheckDBNull.ToInt(value),
                    clsCheckDBNull.ToBool(value), clsCheckDBNull.ToDateTime(value));
            }
        }

        static void MakeKeys()
        {
            DICripto cripto = new DICripto();
            string key1 = cripto.gcu("ACME Ltd", "50", "31/12/2027", "Standard", "UK");
            string key2 = cripto.gcd(key1, "DISK-1234");
            Console.WriteLine("customer code (gcu): " + key1);
            Console.WriteLine("machine key (gcd):   " + key2);
            // Each gpr pair and each gpo pair differs in one argument only, so the two printed
            // results can be compared line by line.
            Console.WriteLine("gpr field 2 on this machine:  " + cripto.gpr(key1, "DISK-1234", key2, 2));
            Console.WriteLine("gpr field 2 on another one:   " + cripto.gpr(key1, "DISK-9999", key2, 2));
            Console.WriteLine("gpo field 1 = 'ACME Ltd':     " + cripto.gpo(key1, "ACME Ltd", 1));
            Console.WriteLine("gpo field 1 = 'Other':        " + cripto.gpo(key1, "Other", 1));
        }

        static int Install(string[] args)
        {
            InstallConfiguration installer = new InstallConfiguration();
            installer.Context = new InstallContext();
            // Windows Installer hands on every key of the custom action data, empty where the user gave nothing.
            foreach (string key in new[] { "TARGETSITE", "TARGETVDIR", "IMPERSONATEDOMAINNAMEDATA", "IMPERSONATEUSERNAMEDATA", "IMPERSONATEPASSWORDDATA",
                "DATABASESERVERDATA", "DATABASENAMEDATA", "DATABASEUSERNAMEDATA", "DATABASEPASSWORDDATA" })
                installer.Context.Parameters[key] = "";
            foreach (string arg in args)
            {
                // Only arguments with '=' after their first character count: "install" (no '=', eq
                // is -1) and "=x" (eq is 0) are skipped. The key's value replaces the empty
                // default or an earlier value, so TARGETSITE=Web sets Parameters["TARGETSITE"] to
                // "Web".
                int eq = arg.IndexOf('=');
                if (eq > 0) installer.Context.Parameters[arg.Substring(0, eq)] = arg.Substring(eq + 1);
            }
            try
            {
                installer.Install(new Hashtable());
                Console.WriteLine("Install finished.");
                return 0;
            }
            catch (Exception e)
            {
                // Any exception is printed with its type name and stack trace and gives exit code
                // 2, apart from the usage code 1.
                Console.WriteLine("Install stopped: " + e.GetType().Name + ": " + e.Message);
                Console.WriteLine(e.StackTrace);
                return 2;
            }
        }
    }
}
