/*
 * Stores string payloads as "<name>.json" text files in the app cache directory, keyed by name,
 * and downloads images into the same directory. LoadFromCache returns "" for a missing file, so
 * callers treat an empty file and an absent one alike.
 */
using System;
using System.IO;
using Xamarin.Essentials;

namespace CysaVel.Functions
{
    class FileCache
	{
		public bool SaveToCache(string data, string file)
		{
			string fullPath = Path.Combine(FileSystem.CacheDirectory, file + ".json");
			// CreateText overwrites an existing file, so no prior removal is required. It returns
			// true whenever no exception occurs, and IO errors propagate to the caller.
			using (StreamWriter writer = File.CreateText(fullPath))
			{
				writer.Write(data);
			}
			return true;
		}

		public string LoadFromCache(string file)
		{
			string fullPath = Path.Combine(FileSystem.CacheDirectory, file + ".json");
			if (fullPath == null || !File.Exists(fullPath)) return "";
			string content;
			// The true argument detects the encoding from a byte order mark.
			using (StreamReader reader = new StreamReader(fullPath, true))
			{
				content = reader.ReadToEnd();
			}
			return content;
		}

		public bool CheckCacheExists(string file)
		{
			string fullPath = Path.Combine(FileSystem.CacheDirectory, file + ".json");
			if (fullPath == null || !File.Exists(fullPath)) return false;
			return true;
		}

		/// <summary>
		/// Returns false when there was nothing to delete.
		/// </summary>
		public bool RemoveFromCache(string file)
		{
			string fullPath = Path.Combine(FileSystem.CacheDirectory, file + ".json");
			if (fullPath == null || !File.Exists(fullPath))
			{
				return false;
			}
			else
			{
				File.Delete(fullPath);
				return true;
			}
		}

		public bool SaveImageToCache(string url)
		{
			try
			{
				// ServicePointManager is process-wide, so this replaces the validation callback
				// for every later request made through it. It accepts only certificates with no
				// policy errors.
				System.Net.ServicePointManager.ServerCertificateValidationCallback =
					delegate (
						object sender,
						System.Security.Cryptography.X509Certificates.X509Certificate certificate,
						System.Security.Cryptography.X509Certificates.X509Chain chain,
						System.Net.Security.SslPolicyErrors sslPolicyErrors)
					{
						return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
					};
			}
			catch (Exception e)
			{
				Console.WriteLine("GetImageBitmapFromUrl: " + e);
			}
			using (var webClient = new System.Net.WebClient())
			{
				try
				{
					webClient.DownloadFileAsync(new Uri(url), System.IO.Path.Combine(Xamarin.Essentials.FileSystem.CacheDirectory, url.Split("/")[4]));
				}
				catch (Exception ex)
				{
					Console.WriteLine("Poster loader: " + ex);
					return false;
				}
			}
			return true;
		}
	}
}
