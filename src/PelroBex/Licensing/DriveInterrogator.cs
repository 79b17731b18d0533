using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace PelroBex.Licensing
{
	/// <summary>
	/// This class will allow you to interrogate a drive device that is attached to the computer and find
	/// out details such as the Serial Number, Model and Firmware revision.
	/// </summary>
	public class DriveInterrogator
	{
		/// <summary>
		/// Values passed to the Win32 calls below; they must match the platform headers exactly.
		/// </summary>
		private const int CREATE_NEW =				 	 0x00000001;
		private const int OPEN_EXISTING =			 	 0x00000003;
		private const uint GENERIC_READ =			 	 0x80000000;
		private const uint GENERIC_WRITE =			 	 0x40000000;
		private const int FILE_SHARE_READ =			 	 0x00000001;
		private const int FILE_SHARE_WRITE =			 	 0x00000002;
		private const int CREATE_ALWAYS =			 	 0x00000002;
		/// <summary>
		/// IOCTL code for reading drive data through the SMART interface, sent to DeviceIoControl
		/// below.
		/// </summary>
		private const int SMART_RCV_DRIVE_DATA =		 	 0x0007c088;
		private const int INVALID_HANDLE_VALUE =		 	 -1;
		
		public string[] DriveStrings;
		
		public enum DriveTypes
		{
			Fixed,
			Removable,
			Unknown,
		}
		
		public struct InterrogationResults
		{
			public string SerialNumber;
			public string Model;
			public string Firmware;
			public DriveTypes DriveType;
		}
		
		/// <summary>
		/// typedef struct _SENDCMDOUTPARAMS {
		/// 	DWORD cBufferSize;
		/// 	DRIVERSTATUS DriverStatus;
		/// 	UCHAR bBuffer[1];
		/// } SENDCMDOUTPARAMS, *PSENDCMDOUTPARAMS, *LPSENDCMDOUTPARAMS;
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private class SENDCMDOUTPARAMS
		{
	 		public int cBufferSize;
	 		public DRIVERSTATUS DriverStatus;
	 		/// <summary>
	 		/// The identification block is declared inline where the native struct has a one-byte
	 		/// buffer, so the marshalled size covers the full returned data.
	 		/// </summary>
	 		public IDSECTOR IDS;
		}
		
		/// <summary>
		/// typedef struct _SENDCMDINPARAMS {
		/// 	DWORD cBufferSize;
		/// 	IDEREGS irDriveRegs;
		/// 	BYTE bDriveNumber;
		/// 	BYTE bReserved[3];
		/// 	DWORD dwReserved[4];
		/// } SENDCMDINPARAMS, *PSENDCMDINPARAMS, *LPSENDCMDINPARAMS;
		/// </summary>
		
		[StructLayout(LayoutKind.Sequential, Size=32)]
		private class SENDCMDINPARAMS
		{
	 		public int cBufferSize;
	 		public IDEREGS irDriveRegs;
	 		public byte bDriveNumber;
	 		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
	     public byte[] bReserved;
	 		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
	     public int[] dwReserved;
		}
		
		/// <summary>
		/// typedef struct _IDEREGS {
		/// 	BYTE bFeaturesReg;
		/// 	BYTE bSectorCountReg;
		/// 	BYTE bSectorNumberReg;
		/// 	BYTE bCylLowReg;
		/// 	BYTE bCylHighReg;
		/// 	BYTE bDriveHeadReg;
		/// 	BYTE bCommandReg;
		/// 	BYTE bReserved;
		/// } IDEREGS, *PIDEREGS, *LPIDEREGS;
		/// </summary>
		
		[StructLayout(LayoutKind.Sequential, Size=8)]
		private class IDEREGS
		{
	 		public byte bFeaturesReg;
	 		public byte bSectorCountReg;
	 		public byte bSectorNumberReg;
	 		public byte bCylLowReg;
	 		public byte bCylHighReg;
	 		public byte bDriveHeadReg;
	 		public byte bCommandReg;
	 		public byte bReserved;
		}
		
		/// <summary>
		/// typedef struct _DRIVERSTATUS {
		/// BYTE bDriverError;
		/// BYTE bIDEError;
		/// BYTE bReserved[2];
		/// DWORD dwReserved[2];
		/// } DRIVERSTATUS, *PDRIVERSTATUS, *LPDRIVERSTATUS;
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Size=12)]
		private class DRIVERSTATUS
		{
			public byte bDriverError;
			public byte bIDEError;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
	     public byte[] bReserved;
	 		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
	     public int[] dwReserved;
		}
		
		/// <summary>
		/// The identification data returned by the drive.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private class IDSECTOR
		{
			public short wGenConfig;
	 		public short wNumCyls;
	 		public short wReserved;
	 		public short wNumHeads;
	 		public short wBytesPerTrack;
	 		public short wBytesPerSector;
	 		public short wSectorsPerTrack;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst=3)]
			public short[] wVendorUnique;

			/// <summary>
			/// The identify data stores its text with the two bytes of each word swapped;
			/// swapBytesToMakeReadable puts them back in order.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=20)]
	     public char[] sSerialNumber;
	 		public short wBufferType;
	 		public short wBufferSize;
	 		public short wECCSize;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=8)]
	     public char[] sFirmwareRev;
	 		[MarshalAs(UnmanagedType.ByValArray, SizeConst=40)]
	     public char[] sModelNumber;
	 		public short wMoreVendorUnique;
	 		public short wDoubleWordIO;
	 		public short wCapabilities;
	 		public short wReserved1;
	 		public short wPIOTiming;
	 		public short wDMATiming;
	 		public short wBS;
	 		public short wNumCurrentCyls;
	 		public short wNumCurrentHeads;
	 		public short wNumCurrentSectorsPerTrack;
	 		public int ulCurrentSectorCapacity;
	 		public short wMultSectorStuff;
	 		public short wReserved2;
	 		public int ulTotalAddressableSectors;
	 		public short wSingleWordDMA;
	 		public short wMultiWordDMA;
	 		[MarshalAs(UnmanagedType.ByValArray, SizeConst=382)]
	     public byte[] bReserved;
		}
		
		/// <summary>
		/// Handles are declared as int here, so they are 32 bits wide as passed to these calls.
		/// </summary>
		[DllImport("kernel32.dll")]
		private static extern int DeviceIoControl (
			int hDevice, 
			int dwIoControlCode, 
			[In, Out] SENDCMDINPARAMS lpInBuffer, 
			int nInBufferSize, 
			[Out, In] SENDCMDOUTPARAMS lpOutBuffer, 
			int nOutBufferSize, 
			ref int lpBytesReturned, 
			int lpOverlapped);

		
		[DllImport("kernel32.dll")]
		private static extern int CreateFile (
			string lpFileName,
			uint dwDesiredAccess,
			int dwShareMode,
			int lpSecurityAttributes, // optional
			int dwCreationDisposition,
			int dwFlagsAndAttributes,
			int hTemplateFile
			);


		[DllImport("kernel32.dll")]
		private static extern int CloseHandle (
			int hObject 
			//  handle to object
			);
		
		
		/// <summary>
		/// This function will swap each pair of characters in 'dest' and return the result as a new string.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string swapBytesToMakeReadable (object dest)
		{
			int i = 0;
			char temp = default(char);
			string str = null;
			
			// Swaps pairs in place, so the caller's array is changed too. With an odd length the
			// last character stays where it is.
			for (i = 0; i <= ((char[])dest).Length - 2; i += 2)
			{
				temp = ((char[])dest)[i];
				((char[])dest)[i] = ((char[])dest)[i + 1];
				((char[])dest)[i + 1] = temp;
			}
			
			str = new string ((char[]) dest);

			return str;
		}
		
		/// <summary>
		/// Returns default results (null strings, DriveType Fixed) when the device cannot be
		/// opened. If the IOCTL call fails, the strings stay null but DriveType is still read from
		/// the output buffer.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static InterrogationResults Interrogate(string tag)
		{
			int hDevice = 0;
			int returned = 0;
			int driveNumber = 0;
			SENDCMDINPARAMS lpInBuffer = default(SENDCMDINPARAMS);
			SENDCMDOUTPARAMS lpOutBuffer = default(SENDCMDOUTPARAMS);
			InterrogationResults results = default(InterrogationResults);
			
			lpOutBuffer = new SENDCMDOUTPARAMS();
			lpInBuffer = new SENDCMDINPARAMS();
			driveNumber = 0;
			
			lpInBuffer.irDriveRegs = new IDEREGS();
			lpOutBuffer.DriverStatus = new DRIVERSTATUS();
			lpOutBuffer.IDS = new IDSECTOR();
			
			// Non-NT platforms open the device with no access rights; NT needs read/write access
			// and a shared open of an existing device.
			if (Environment.OSVersion.Platform != PlatformID.Win32NT)
			{
				hDevice = (int) CreateFile (tag, 0, 0, 0, CREATE_NEW, 0, 0);
			}
			else
			{
				hDevice = (int) CreateFile (tag, 	// lpFileName
				                            GENERIC_READ | GENERIC_WRITE, 	// dwDesiredAccess
				                            FILE_SHARE_READ | FILE_SHARE_WRITE, // dwShareMode
				                            0, 	// lpSecurityAttributes
				                            OPEN_EXISTING, 	// dwCreationDisposition
				                            0, 	// attributes
				                            0); 	// handle =0
			}

			try
			{
				if (hDevice != INVALID_HANDLE_VALUE)
				{
					lpInBuffer.bDriveNumber = (byte) driveNumber;
					// Tells the driver how much room the output buffer has for the returned data.
					lpInBuffer.cBufferSize = Marshal.SizeOf (lpOutBuffer);
					// 0xA0 sets the fixed bits of the drive/head register, and bit 4 selects the
					// drive number.
					lpInBuffer.irDriveRegs.bDriveHeadReg = (byte) (0xA0 | (driveNumber << 4));
					// 0xEC is the ATA IDENTIFY DEVICE command, which returns the serial number,
					// model and firmware.
					lpInBuffer.irDriveRegs.bCommandReg = 0xEC;
					lpInBuffer.irDriveRegs.bSectorCountReg = 1;
					lpInBuffer.irDriveRegs.bSectorNumberReg = 1;
					
					if (DeviceIoControl (hDevice, 	// handle to device
				                         SMART_RCV_DRIVE_DATA, 	// dwIoControlCode
				                         lpInBuffer, 	// input buffer
				                         Marshal.SizeOf(lpInBuffer), // size of input buffer
				                         lpOutBuffer, 	// output buffer
				                         Marshal.SizeOf(lpOutBuffer), // size of output buffer
				                         ref returned, 	// # bytes returned
				                         0) != 0) 	// synchronous I/O
					{
						results.SerialNumber = swapBytesToMakeReadable (lpOutBuffer.IDS.sSerialNumber);
						results.Model = swapBytesToMakeReadable (lpOutBuffer.IDS.sModelNumber);
						results.Firmware = swapBytesToMakeReadable (lpOutBuffer.IDS.sFirmwareRev);
					}
					
					// Bit 7 of the general configuration word marks removable media and bit 6
					// marks a fixed drive. Removable is tested first, so it wins when both bits
					// are set.
					if ((lpOutBuffer.IDS.wGenConfig & 0x80) == 0x80)
					{
						results.DriveType = DriveInterrogator.DriveTypes.Removable;
					}
					else if ((lpOutBuffer.IDS.wGenConfig & 0x40) == 0x40)
					{
						results.DriveType = DriveInterrogator.DriveTypes.Fixed;
					}
					else
					{
						results.DriveType = DriveInterrogator.DriveTypes.Unknown;
					}
				}
			}
			finally
			{
				// Runs even when the open failed, so CloseHandle can be called with
				// INVALID_HANDLE_VALUE; its return value is ignored.
				CloseHandle (hDevice);
			}
			
			return results;
		}	
	}
}
