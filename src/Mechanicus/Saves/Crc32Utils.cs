/*
 * Turns a CRC-32 checksum of a byte array or a file into a lowercase hex string, returning null if
 * hashing or reading throws.
 */
using System;
using System.IO;
using DamienG.Security.Cryptography;

namespace Mechanicus.Saves
{
  public static class Crc32Utils
  {
    public static string GetCrc32(byte[] bytes)
    {
      Crc32 crc32 = new Crc32();
      string empty = string.Empty;
      try
      {
        byte[] hash = crc32.ComputeHash(bytes);
        // BitConverter yields dash-separated uppercase pairs, for example bytes AB 01 give
        // "AB-01", which becomes "ab01".
        empty = BitConverter.ToString(hash).Replace("-", string.Empty).ToLower();
      }
      catch (Exception ex)
      {
        return (string) null;
      }
      return empty;
    }

    public static string GetCrc32(string filePath)
    {
      Crc32 crc32 = new Crc32();
      string empty = string.Empty;
      try
      {
        // The file is opened inside the try, so a missing or locked file also yields null rather
        // than an exception.
        using (FileStream inputStream = File.Open(filePath, FileMode.Open))
        {
          foreach (byte num in crc32.ComputeHash((Stream) inputStream))
            empty += num.ToString("x2").ToLower();
        }
      }
      catch (Exception ex)
      {
        return (string) null;
      }
      return empty;
    }
  }
}
