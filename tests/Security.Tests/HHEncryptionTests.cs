/*
 * Checks HHEncryption licences built from one fixed DesEntity with the constant key and IV. It
 * compares CreateLicString's output with an exact expected string, reads every field back through
 * DecryptLicString, and expects null for a wrong key or for text that is not a licence.
 */
using System;
using Xunit;
using ZENDARIX.Encrypt.DES;

namespace ZENDARIX.Encrypt.Tests
{
    public class HHEncryptionTests
    {
        private const string Key = "mykey";
        /// <summary>
        /// This is passed as the IV, and the example's usage line asks for eight characters.
        /// </summary>
        private const string IV = "12345678";

        private static DesEntity Entity() => new DesEntity
        {
            AppCode = "APP",
            MACAddress = "00-1A-2B-3C-4D-5E",
            CPUCode = "CPU",
            BoardCode = "BOARD",
            EffDate = new DateTime(2026, 1, 1),
            InDate = new DateTime(2027, 6, 30, 12, 0, 0),
            MaxLogin = 5
        };

        [Fact]
        public void CreateLicStringWritesTheEntityAsDesEncryptedXml()
        {
            Assert.Equal("5ehNkLtGa4weUiPHP8I8DI/Dhjwn8bLJX6VBdDoZyiQT4OkFO4PMWmBlCx1K8HrVV3TTp4ysFP21kfVv/IxmiRC/bIy8o5LbJ4uKC7jcxLeaCsIlgr92CH2vB+jJyB3nBJS3QFL1A4VbyPY/Ai8hcoyCzdikvSCu8g/tBUF4KrOZTvqA7uq3sn01kkV5Uq1WXB3Dg5oz1Mrxe+vRDKafMwSbYSi9f26mSMAb1fAhqHqR06DgID94UHK5zt5d+X/58El2faPl4Riiv1hQOsap9s/qgf5MEZHIPk9OqCQcel6JQ6uMFnf7fQIQDIGl1aKwMorGvNvjdsFiwF4OtAbxd7+zJJuda2cijKjeHV+QXizf/9G5pxTziLiqGa57IA6R1bPm8UF+jlIKnkZr4GPiDj/4wcTsCPc5k3kToExznBbIZ75g9DlFgdkv+UDMaVpnz+ufgDaMyzjSGTgOHBY4EBtHGwc1fQXjPBN//cEpVj3s47w7AS3t4xZ/aNxlg871BeEPbowh/Qv16J+nNHSceQ==", HHEncryption.CreateLicString(Entity(), IV, Key));
        }

        [Fact]
        public void DecryptLicStringReadsEveryFieldBack()
        {
            DesEntity read = HHEncryption.DecryptLicString(HHEncryption.CreateLicString(Entity(), IV, Key), Key, IV);

            // Equivalent compares member by member, so any field lost or changed on the way back
            // fails here.
            Assert.Equivalent(Entity(), read, strict: true);
        }

        [Fact]
        public void DecryptLicStringGivesNullForAWrongKeyOrTextThatIsNoLicence()
        {
            string licence = HHEncryption.CreateLicString(Entity(), IV, Key);

            // Both calls must return null rather than throw.
            Assert.Null(HHEncryption.DecryptLicString(licence, "otherkey", IV));
            Assert.Null(HHEncryption.DecryptLicString("not a licence", Key, IV));
        }
    }
}
