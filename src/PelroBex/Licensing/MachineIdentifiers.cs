/*
 * Collects hardware and operating-system identifiers for licensing, each method on its own,
 * returning a string array for per-device values or a single string for one-per-machine values.
 * Most methods query WMI through System.Management, with the query, class and property names all
 * produced at runtime by FXeYcXjvGd. Values are turned into text with `+ ""`, so a null property
 * becomes an empty string rather than an exception. None of the methods share state, so they can
 * be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;
using System.Management;
using System.Net;

namespace PelroBex.Licensing
{
    public static class MachineIdentifiers
    {
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string[] GetVolumeSerials()
        {
            List<string> disks = new List<string>();
            // The searcher runs a WMI query whose text comes from FXeYcXjvGd. Each returned object
            // is handed to DriveInterrogator for a closer look.
            ManagementObjectSearcher moSearcher = new ManagementObjectSearcher(fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd("hVTXFh8RzMgIeTAIlQGFRuz5"));

            foreach (ManagementObject wmi_HD in moSearcher.Get())
            {
                // One property of the WMI object, read as text, selects the drive to interrogate.
                // A missing property becomes "", which is still passed on.
                DriveInterrogator.InterrogationResults drive = DriveInterrogator.Interrogate(wmi_HD[fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd("MhvxGRPyVQDMqRZuHLknbw==")] + "");

                // Only drives that DriveInterrogator reports as DriveTypes.Unknown contribute a
                // serial. With no such drives the method returns an empty array.
                if (drive.DriveType == DriveInterrogator.DriveTypes.Unknown)
                {
                    disks.Add(drive.SerialNumber);
                }
            }
            return disks.ToArray();
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string[] GetMacAddresses()
        {
            List<string> lstMacAddresses = new List<string>();

            ManagementClass managementClass = new ManagementClass(fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd("l8Le/Kj6p9uQRoFNqvWMzCR5JAVUnVSkBqvGK1eBKTI="));
            ManagementObjectCollection managementObjectCollection = managementClass.GetInstances();

            foreach (ManagementObject managementObject in managementObjectCollection)
            {
                // The property is unboxed straight to bool, so it must hold a boolean. A null or
                // non-bool value throws instead of skipping the instance.
                if ((bool)managementObject[fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd("lonRZUzeLw0Qx8JPtmpIBg==")])
                {
                    // The address is added as text, in the order WMI lists the instances.
                    // Duplicates are kept.
                    lstMacAddresses.Add(managementObject[fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd("qVdT2K/2s8Qlg5yNYO7rTg==")] + "");
                }
            }
            return lstMacAddresses.ToArray();
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string[] GetIpAddresses()
        {
            List<string> lstIPAddresses = new List<string>();
            // Resolves the local host name through DNS and keeps every address it returns, in the
            // resolver's order. That can include both IPv4 and IPv6 forms.
            IPAddress[] addresses = Dns.GetHostEntry(Dns.GetHostName()).AddressList;
            for (int i = 0; i < addresses.Length; i++)
            {
                lstIPAddresses.Add(addresses[i].ToString());
            }
            return lstIPAddresses.ToArray();
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string[] GetCpuIds()
        {
            List<string> lstCpuID = new List<string>();

            ManagementClass managementClass = new ManagementClass(fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd("nmages1xfhPTBzzYsbU9DR5JAVUnVSkBqvGK1eBKTI="));
            ManagementObjectCollection managementObjectCollection = managementClass.GetInstances();

            foreach (ManagementObject managementObject in managementObjectCollection)
            {
                // The null check and the value read name their properties with two separate
                // strings. An instance is included when the first property is non-null, and it
                // contributes the second property's text.
                if (managementObject.Properties[fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd("u972TQUCQST6oEw22+MpZg==")].Value != null)
                {
                    lstCpuID.Add(managementObject.Properties[fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd("GHpnSSaO7c8iLbm/pBWVvQ==")].Value + "");
                }
            }
            return lstCpuID.ToArray();
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetMotherboardSKU()
        {
            // Like the other single-value getters below, this returns the property of whichever
            // object the searcher yields first and ignores the rest. It returns "" when the query
            // finds nothing.
            ManagementObjectSearcher objSearcher = new ManagementObjectSearcher(fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd("bCfAFfW7LacM/s2nVgvOMqxR25tal08HF+J4SMm3Dcc="));
            foreach (ManagementObject mBoard in objSearcher.Get())
            {
                return mBoard[fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd("ZbbdWpjmHfln8vFDIello87MGObylavkbTyp9/6JhPY=")] + "";
            }
            return "";
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetMotherboardManufacturer()
        {
            ManagementObjectSearcher objSearcher = new ManagementObjectSearcher(fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd("EcaUXz7AiG5zCrQSZpebuS2Evz5hHq7n+TQH9U+TZUs="));
            foreach (ManagementObject mBoard in objSearcher.Get())
            {
                return mBoard[fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd("JpxzR1smnY4cMJFRVsxRm88slpZ1KmnU09uvrU+D8EQ=")] + "";
            }
            return "";
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetBiosVersion()
        {
            ManagementObjectSearcher objSearcher = new ManagementObjectSearcher(fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd("bFGYd490z5NewxIdqp/Rp637GT6GwGfja5KP4XYg1/8="));
            foreach (ManagementObject mBoard in objSearcher.Get())
            {
                return mBoard[fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd("i8s7g68UJMJ8TNq7WQWwkRD/swvlVkJySRv8o2edfUw=")] + "";
            }
            return "";
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetWindowsSerialNumber()
        {
            // Uses the same first-result-or-empty pattern as GetMotherboardSKU.
            ManagementObjectSearcher objSearcher = new ManagementObjectSearcher(fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd("P6k0l6VxtOo6uQ8GJ+DaaKtP0cZ2FwT7ZVIimU0ENwU="));
            foreach (ManagementObject mBoard in objSearcher.Get())
            {
                return mBoard[fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd("P3T2hQ6E4G4qIUTdsHTDyJKu3P/+dzQ+ZFHnpYRaMAA=")] + "";
            }
            return "";
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetRegisteredUser()
        {
            // Running the query and enumerating it both sit inside the try, so failures from
            // either step reach the handlers below.
            try
            {
                ManagementObjectSearcher objSearcher = new ManagementObjectSearcher(fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd("YPSosDViNjQzEj1doEsD9GfLBXdsXQK25/SnYXQ9SZY="));
                foreach (ManagementObject mBoard in objSearcher.Get())
                {
                    return mBoard[fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd("itsrD9p0dwg6aYidxf7E2Q==")] + "";
                }
            }
            catch(NotImplementedException)
            {
                // When WMI is not available on the platform, the current process's user name is
                // used in place of the WMI value.
                return Environment.UserName;
            }
            catch(ManagementException)
            {
                return Environment.UserName;
            }
            // Reached only when the query succeeds but returns no objects.
            return "";
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetRegisteredOrganisation()
        {
            // Only NotImplementedException is caught here, so a ManagementException reaches the
            // caller, unlike in GetRegisteredUser.
            try
            {
                ManagementObjectSearcher objSearcher = new ManagementObjectSearcher(fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd("4b2+PAiz2QOfoDAIsq5IIC2rOiKX4WJdqGBEXr/+7Ko="));
                foreach (ManagementObject mBoard in objSearcher.Get())
                {
                    return mBoard[fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd("roINyjOcSP+5kIBXvfMUd7q85zg/qCMRjfx6VrOyFSw=")] + "";
                }
            }
            catch(NotImplementedException)
            {
                // The fallback is a fixed string from FXeYcXjvGd rather than an environment value.
                return fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd("zQ94g+3NBvTX3Gw6Wwnxmg==");
            }
            return "";
        }

    }
}
