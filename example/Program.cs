/*
 * Demonstrates the command-line round trip: it needs three arguments, sends the text through
 * EncryptAlgorism and back, then stores it as AppCode in a DesEntity with fixed hardware codes and
 * dates, and turns that entity into a licence string and back.
 */
using System;
using ZENDARIX.Encrypt;
using ZENDARIX.Encrypt.DES;

if (args.Length != 3)
{
    Console.WriteLine("usage: dotnet run --project example -- TEXT KEY IV(8 characters)");
    // A wrong argument count ends with exit code 1.
    return 1;
}
string text = args[0], key = args[1], iv = args[2];

EncryptAlgorism algorism = new EncryptAlgorism();
string cipher = algorism.Encrypt(text);
Console.WriteLine($"EncryptAlgorism.Encrypt: {cipher}");
Console.WriteLine($"EncryptAlgorism.Decrypt: {algorism.Decrypt(cipher)}");

DesEntity entity = new DesEntity
{
    AppCode = text,
    MACAddress = "00-1A-2B-3C-4D-5E",
    CPUCode = "BFEBFBFF000906EA",
    BoardCode = "L1HF65E00X9",
    EffDate = new DateTime(2026, 1, 1),
    InDate = new DateTime(2027, 1, 1),
    MaxLogin = 5
};
// CreateLicString takes the IV before the key, while DecryptLicString below takes the key first.
string licence = HHEncryption.CreateLicString(entity, iv, key);
Console.WriteLine($"HHEncryption.CreateLicString: {licence}");
DesEntity read = HHEncryption.DecryptLicString(licence, key, iv);
Console.WriteLine($"HHEncryption.DecryptLicString: AppCode={read.AppCode} MACAddress={read.MACAddress} CPUCode={read.CPUCode} BoardCode={read.BoardCode} EffDate={read.EffDate:yyyy-MM-dd} InDate={read.InDate:yyyy-MM-dd} MaxLogin={read.MaxLogin}");
return 0;
