/*
 * Keeps a local license record (status, creation date, device hash, plan and optional payment
 * details) and stores it in a binary file signed with HMAC-SHA256. The constructor loads the file
 * at once. ReadLicenseFile fills the fields and checks the trailing signature. WriteLicenseFile
 * validates its arguments, copies them onto the object, builds the whole payload in memory,
 * appends the signature and writes the file in one call. The file's attributes are set to Normal
 * around each access and then set back to Fattb. CanUse decides access from the status and the
 * days since CreatedAt.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace Zalnenor.BeldeLix
{
	/// <summary>
	/// Handles reading, writing, and validation of the licensing status that needs to be kept locally.
	/// </summary>
	internal class LocalLicenseInfo
	{
		public NDate CreatedAt { get; set; } = new();
		private string? _deviceCodePlaintext;

		public LocalLicenseInfo(string filePath = "")
		{
			FilePath = filePath;
			ReadLicenseFile();
		}
		private string FilePath { get; set; }
		public LicenseStatus LicStt { get; set; }
		public byte[]? DeviceCode { get; set; }
		public string? DeviceCodeStr { get => _deviceCodeStr; 
			set
			{
				// A doubled "%%" is collapsed before URL-decoding, so "a%%20b" becomes "a%20b" and
				// then "a b". A null value decodes to an empty string.
				_deviceCodePlaintext = WebUtility.UrlDecode(value?.Replace("%%", "%")) ?? "";
				using var md5 = MD5.Create();
				// MD5 gives 16 bytes, which matches the 16 bytes ReadLicenseFile reads back.
				// Characters outside ASCII are encoded as '?' before hashing.
				DeviceCode = md5.ComputeHash(Encoding.ASCII.GetBytes(_deviceCodePlaintext ?? ""));
				_deviceCodeStr = value;
			} }

		public int ProdPlan { get; set; }

		public string? QR { get; set; }
		public string? PaymentID { get; set; }
		public string? AccNo { get; set; }
		public string? AccName { get; set; }
		public string? BankName { get; set; }
		public int Amount { get; set; }

		public LocalLicenseInfo Clone()
		{
			// An empty path makes the constructor's read find no file, so nothing is loaded.
			// DeviceCodeStr is assigned after DeviceCode, so its setter replaces the copied
			// DeviceCode with the hash of the decoded string.
			return new(string.Empty)
			{
				FilePath = this.FilePath,
				LicStt = this.LicStt,
				CreatedAt = this.CreatedAt.Clone(),
				DeviceCode = this.DeviceCode,
				DeviceCodeStr = this.DeviceCodeStr,
				ProdPlan = this.ProdPlan,
				QR = this.QR,
				PaymentID = this.PaymentID,
				AccNo = this.AccNo,
				AccName = this.AccName,
				BankName = this.BankName,
				Amount = this.Amount
			};
		}

		private byte[] ComputeSignature(byte[] data)
		{
			// The HMAC key is the SHA-256 of DeviceCode, so DeviceCode must be set before any
			// signing or checking.
			using var key = new HMACSHA256(SHA256.HashData(this.DeviceCode!));
			return key.ComputeHash(data);
		}
		/// <summary>
		/// The comparison takes the same time however many bytes match, and it returns false when
		/// the lengths differ.
		/// </summary>
		private bool CheckSignature(byte[] data, byte[] signature) => CryptographicOperations.FixedTimeEquals(ComputeSignature(data), signature);

		/// <summary>
		/// Indicates if the user is permitted to use the app.
		/// </summary>
		public bool CanUse(int maxTrialDays = 30)
		{
			if (this.LicStt == LicenseStatus.activated)
			{
				return true;
			}
			else if(this.LicStt == LicenseStatus.pending && (new NDate(System.DateTime.Today) - this.CreatedAt) <= maxTrialDays)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
	
		/// <summary>
		/// Overwrites license file's content with that of the object.
		/// </summary>
		/// <returns>Whether the operation succeeded or not. If failure (returns false), the file shall not be changed at all (excl. its Fattb).</returns>
		public bool WriteLicenseFile(string filePath)
		{
			return this.WriteLicenseFile(this.LicStt, this.CreatedAt, this.DeviceCode!, this.ProdPlan, this.QR, this.PaymentID, this.AccNo, this.AccName, this.BankName, this.Amount, filePath);
		}
		/// <summary>
		/// Writes license file's content to that of the argument's values.
		/// </summary>
		/// <returns>Whether the operation succeeded or not. If failure (returns false), the file shall not be changed at all (excl. its Fattb).</returns>
		public bool WriteLicenseFile(LicenseStatus licStt, NDate createdAt, byte[] deviceCode, int prodPlan, string? qr = null, string? paymentID = null, string? accNo = null, string? accName = null, string? bankName = null, int amount = 0, string? filePath = null)
		{
			filePath ??= this.FilePath;
			// Requires a date, a non-empty device code and a plan of at least 1.
			if (createdAt == null || deviceCode is null || (deviceCode is not null && deviceCode.Length < 1) || prodPlan < 1)
			{
				return false;
			}
			// The payment fields are all or nothing. Without a QR, the other fields must be null
			// and the amount 0 or less. With a QR, every field must be set and the amount must be
			// at least 1.
			if ((qr == null && (paymentID != null || accNo != null || accName != null || bankName != null || amount > 0)) || (qr != null && (paymentID == null || accNo == null || accName == null || bankName == null  || amount < 1)))
			{
				return false;
			}

			var succeeded = false;
			try
			{
				if (File.Exists(filePath))
				{
					// Clears the read-only and system attributes so the existing file can be
					// overwritten.
					File.SetAttributes(filePath, FileAttributes.Normal);
				}

				using var stream = new MemoryStream();
				using var bw = new BinaryWriter(stream);

				// This is the format version byte, and ReadLicenseFile rejects any other value.
				bw.Write((byte)0x1);
				// Fields are updated as they are written, so if a later step throws, the object
				// keeps the new values even though the method returns false.
				this.LicStt = licStt;
				bw.Write((int)licStt);
				this.CreatedAt = createdAt;
				// The reader takes exactly 3 bytes back for the date.
				bw.Write(createdAt.ToArray());
				// Stores a copy, so later changes to the caller's array don't affect this object.
				this.DeviceCode = (byte[])deviceCode.Clone();
				bw.Write(deviceCode);
				this.ProdPlan = prodPlan;
				bw.Write(prodPlan);
				if (qr != null)
				{
					// BinaryWriter writes each string with a length prefix, which ReadString
					// relies on.
					bw.Write(qr);
					bw.Write(paymentID!);
					bw.Write(accNo!);
					bw.Write(accName!);
					bw.Write(bankName!);
					bw.Write(amount);
				}
				var bwContent = stream.ToArray();
				// The signature covers every byte written so far, and its 32 bytes are appended
				// last.
				var signature = ComputeSignature(bwContent);
				bw.Write(signature);
				// The file is written only after the full buffer is built, so an earlier failure
				// leaves it untouched.
				File.WriteAllBytes(filePath, stream.ToArray());
				succeeded = true;
			}
			catch
			{
				succeeded = false;
			}
			finally
			{
				// The hidden, read-only attributes are reapplied whether or not the write
				// succeeded.
				if (File.Exists(filePath))
				{
					File.SetAttributes(filePath, Fattb);
				}
			}
			return succeeded;
		}
		/// <summary>
		/// Reads license file's content onto the object itself.
		/// </summary>
		/// <returns>Returns true if the file is read successfully.</returns>
		public bool ReadLicenseFile()
		{
			if (!File.Exists(FilePath))
			{
				return false;
			}
			try
			{
				// The file is made Normal only long enough to read it, then its attributes are
				// restored.
				File.SetAttributes(FilePath, FileAttributes.Normal);
				var bytes = File.ReadAllBytes(FilePath);
				File.SetAttributes(FilePath, Fattb);
				using var stream = new MemoryStream(bytes);
				using var br = new BinaryReader(stream);
				if(br.ReadByte() is not 0x1)
				{
					return false;
				}
				this.LicStt = (LicenseStatus)(int)br.ReadInt32();
				this.CreatedAt = new(br.ReadBytes(3));
				this.DeviceCode = br.ReadBytes(16);
				this.ProdPlan = br.ReadInt32();
				// The fixed part is 1+4+3+16+4 = 28 bytes. A file without payment data is 60
				// bytes, so 28 < 60-33 is false and the payment block is skipped. Payment data is
				// read only when more than 33 bytes remain.
				if (stream.Position < stream.Length - (32 + 1))
				{
					try
					{
						this.QR = br.ReadString();
						this.PaymentID = br.ReadString();
						this.AccNo = br.ReadString();
						this.AccName = br.ReadString();
						this.BankName = br.ReadString();
						this.Amount = br.ReadInt32();
					}
					catch
					{
						// Fields read before the failure stay set on the object.
						return false;
					}
				}
				else
				{
					this.QR = null;
					this.PaymentID = null;
					this.AccNo = null;
					this.AccName = null;
					this.BankName = null;
					this.Amount = 0;
				}
				// Fewer than 32 remaining bytes means there is no room for a signature.
				if (stream.Position > stream.Length - 32)
				{
					return false;
				}
				var hash = br.ReadBytes(32);
				// Verifies the signature over every byte except the last 32, using the DeviceCode
				// just read.
				return CheckSignature(bytes.Take((int)(stream.Length - 32)).ToArray(), hash);
			}
			catch
			{
				// Restores the attributes on the exception path as well.
				File.SetAttributes(FilePath, Fattb);
				return false;
			}
		}

		/// <summary>
		/// These attributes are applied after every read and write.
		/// </summary>
		private readonly FileAttributes Fattb = FileAttributes.ReadOnly | FileAttributes.Hidden | FileAttributes.System | FileAttributes.NotContentIndexed;
		private string? _deviceCodeStr;
	}
}
