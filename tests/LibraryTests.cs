/*
 * Calls library classes directly, without the site: the null-safe conversions of clsCheckDBNull,
 * the DICripto key functions, and the installer's checks of its parameters.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using dnlib64;
using TACustomAction;
using TAClientCommon;
using Xunit;

namespace Tests
{
    public class CheckDBNullTests
    {
        [Fact]
        public void NullAndDBNullGiveTypeDefaults()
        {
            // null and DBNull.Value must give the same defaults.
            foreach (object value in new object[] { null, DBNull.Value })
            {
                Assert.Equal("", clsCheckDBNull.ToStr(value));
                Assert.Equal(0, clsCheckDBNull.ToDbl(value));
                Assert.Equal(0, clsCheckDBNull.ToInt(value));
                Assert.False(clsCheckDBNull.ToBool(value));
                Assert.Equal(DateTime.MinValue, clsCheckDBNull.ToDateTime(value));
            }
        }

        [Fact]
        public void TextFallsBackToTrimmedTryParse()
        {
            // Text is trimmed before parsing, and text that won't parse gives the default. For
            // example, 2.5 gives 0 as an int rather than being truncated to 2.
            Assert.Equal(12.5, clsCheckDBNull.ToDbl(" 12.5 "));
            Assert.Equal(0, clsCheckDBNull.ToDbl("abc"));
            Assert.Equal(42, clsCheckDBNull.ToInt(" 42 "));
            Assert.Equal(0, clsCheckDBNull.ToInt("2.5"));
            Assert.True(clsCheckDBNull.ToBool(" True "));
            // The text 2 reads as true, while yes reads as false.
            Assert.True(clsCheckDBNull.ToBool("2"));
            Assert.False(clsCheckDBNull.ToBool("yes"));
            Assert.Equal(new DateTime(2026, 12, 13), clsCheckDBNull.ToDateTime("2026-12-13"));
            Assert.Equal(DateTime.MinValue, clsCheckDBNull.ToDateTime("not a date", 0));
            // dbAllowNull turns an empty string into DBNull.Value.
            Assert.Equal(DBNull.Value, clsCheckDBNull.dbAllowNull(""));
        }

        [Fact]
        public void ADateReadIsKeptWhateverTheThreadCulture()
        {
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // The thread culture is set to en-GB, and put back in finally so later code on the
            // thread keeps its own.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-GB");
            try
            {
                // A DateTime passed with en-US comes back as the same 5 January under en-GB.
                Assert.Equal(new DateTime(2026, 1, 5), clsCheckDBNull.ToDateTime(new DateTime(2026, 1, 5), "en-US"));
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }

    public class DICriptoTests
    {
        /// <summary>
        /// xUnit builds the class afresh for each test, so each test gets its own instance.
        /// </summary>
        readonly DICripto cripto = new DICripto();

        [Fact]
        public void GprReadsAFieldOnlyForTheMachineKeyOfThatMachine()
        {
            // gcu builds a key from five values, and gcd derives a second key from it and a
            // machine string.
            string key1 = cripto.gcu("ACME", "50", "31/12/2027", "Std", "UK");
            string key2 = cripto.gcd(key1, "HD-1");
            // gpr gives field 2, the second value given to gcu, and field 5, the fifth. A mismatch
            // in either the machine string or the second key gives 0 instead.
            Assert.Equal("50", cripto.gpr(key1, "HD-1", key2, 2));
            Assert.Equal("UK", cripto.gpr(key1, "HD-1", key2, 5));
            Assert.Equal("0", cripto.gpr(key1, "HD-2", key2, 2));
            Assert.Equal("0", cripto.gpr(key1, "HD-1", cripto.gcd(key1, "HD-2"), 2));
        }

        [Fact]
        public void GpoAnswers4786OnAMatchAnd1234Otherwise()
        {
            string key1 = cripto.gcu("ACME", "50", "31/12/2027", "Std", "UK");
            // For a key built with Std in fourth place, asking about field 4 with Std gives 4786,
            // while Pro or empty text gives 1234.
            Assert.Equal(4786, cripto.gpo(key1, "Std", 4));
            Assert.Equal(1234, cripto.gpo(key1, "Pro", 4));
            Assert.Equal(1234, cripto.gpo(key1, "", 4));
        }
    }

    public class InstallConfigurationTests
    {
        static string InstallWith(params string[] parameters)
        {
            // All nine parameters start empty, so the installer sees only what a test passes. The
            // values come as name and value pairs, and an odd count would read past the end.
            InstallConfiguration installer = new InstallConfiguration { Context = new InstallContext() };
            foreach (string key in new[] { "TARGETSITE", "TARGETVDIR", "IMPERSONATEDOMAINNAMEDATA", "IMPERSONATEUSERNAMEDATA", "IMPERSONATEPASSWORDDATA",
                "DATABASESERVERDATA", "DATABASENAMEDATA", "DATABASEUSERNAMEDATA", "DATABASEPASSWORDDATA" })
                installer.Context.Parameters[key] = "";
            for (int i = 0; i < parameters.Length; i += 2)
                installer.Context.Parameters[parameters[i]] = parameters[i + 1];
            // Install must throw exactly InstallException, and its message is returned for
            // comparison.
            return Assert.Throws<InstallException>(() => installer.Install(new Hashtable())).Message;
        }

        [Fact]
        public void InstallRefusesMissingDetailsWithItsOwnMessages()
        {
            // Each call supplies the detail the previous one lacked, so the messages show the
            // order of the checks: site, virtual directory, then database details with the user
            // and password still empty.
            Assert.Equal("IIS Site Name Not Specified!", InstallWith());
            Assert.Equal("Virtual Directory is not specified.", InstallWith("TARGETSITE", "W3SVC/1"));
            Assert.Equal("Please enter correct database information.",
                InstallWith("TARGETSITE", "W3SVC/1", "TARGETVDIR", "TA", "DATABASESERVERDATA", "db", "DATABASENAMEDATA", "ta"));
        }
    }
}
