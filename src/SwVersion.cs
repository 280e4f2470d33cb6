using System;

/// <summary>
/// DEFINING CLASS RESPONSIBILITIES
///The primary responsibility of SwVersion is to store the release and build (version) information for SOLIDWORKS
///as well as other product versioning including security and additional addin version information.
///No logic should be placed in this class.
///The Build Process replaces all of the version definitions prior to bulding SOLIDWORKS.
/// 
/// Last Updated Date:           2020/05/06
///******* Also update throughout the other versions of this file
/// </summary>
internal class SwVersion
{

	#region if File is for SOLIDWORKS or Components, defines GUIDs
	/// <summary>
	/// These are const fields, so C# copies their values into any assembly that references them;
	/// changing one means rebuilding those assemblies too.
	/// </summary>
	public const string SwCompany = "Dassault Systèmes SolidWorks Corporation";
	public const string SWCopyright = "© 2020 Dassault Systèmes SolidWorks Corporation";
	public const string SOLIDWORKS_VERSION_TITLE = "SOLIDWORKS 2022";
	public const string SWTrademark = "";
	public const string SWCulture = "";
	public const string SWAppVersion = "29.0.0.5028";
	public const string SWFileVersion = "29.0.0.5028";
	/// <summary>
	/// The major version exists both as a string and as an int, and the add-in identifiers below
	/// end with it, so all of them must change together.
	/// </summary>
	public const string SolidWorksMajorVersion = "29";
	public const string SolidWorksVersion = "2022";
	public const int SolidWorksMajorVersionNumber = 29;
	public const string SwSocial_Addin = "SwSocial.SwAddin.29";
	public const string SwSocial_Description = "SOLIDWORKS Social 2022";
	public const string SwSocial_Title = "SOLIDWORKS Social 2022";
	public const string SwForum_Addin = "SldForum.SwAddin.29";
	public const string SwForum_Description = "SOLIDWORKS Forum 2022";
	public const string SwForum_Title = "SOLIDWORKS Forum 2022";
	public const string SwXps_Addin = "SwXPS.SwAddin.29";
	public const string SwXps_Title = "SOLIDWORKS XPS Driver 2022";
	public const string SLDXps_GUID = "5f37be87-0390-4eb1-a814-18c55ea973f5";
	public const string SLDSocial_GUID = "0eb0b888-e03d-4760-8468-523e2767b122";
	public const string SLDForum_GUID = "b0555c5c-1ed9-4ea0-9cd9-d49313598240";
	public const string PartReviewer_GUID = "340d7bca-4d49-4e56-9c37-e6f34716ee09";
	public const string OuterDispProxy_GUID = "85a1ac2d-4f4b-413b-a22d-55f2bcd4d466";
	public const string SwFeedback_SendFeedback_GUID = "1d523a78-d927-4b16-b148-4717d0f5ad65";
	public const string MacroBuilder_GUID = "e7e8c5f8-201b-4cf9-8f9a-ccfc8fcb5e6f";
	public const string CWLite_GUID = "83c7a52a-55b8-4680-811c-f7459a134520";
	public const string SW3DSearch_GUID = "55A91303-760B-4627-9B25-8859375055D1";
	public const string SWEntitlementCLR_GUID = "3D2792AE-4117-47C3-9D13-B7BF0192E5A7";
	public const string CircuitWorks_Main_GUID = "5e6101b7-36e1-4566-9224-7418bc9379bd";
	public const string CircuitWorks_ICwSwAddin_GUID = "7db34ff7-3e06-4d0f-be06-24f45d748b75";
	public const string CircuitWorks_Tree_GUID = "75097d92-fa0a-40de-8bea-4cf94b7f671e";
	/// <summary>
	/// Holds the same GUID text as CWLite_GUID; edit both together or they will no longer match.
	/// </summary>
	public const string CircuitWorksLite_ClassId = "83c7a52a-55b8-4680-811c-f7459a134520";
	public const string CircuitWorksLite_InterfaceId = "75c17058-4743-46d6-987c-9dc847ba071f";
	public const string CircuitWorksLite_EventsId = "91c3da89-0f74-4d58-a103-c4b7505ae56f";
	#endregion
	#region if File is for SOLIDWORKS Inspection, defines the Version attributes
	public const string SWINS_FileVersion = "2022.0.0.5028";
	public const string SWINS_AppVersion = "2022.0.0.5028";
	public const string SWINS_Copyright = "© 1995-2020, InspectionXpert Corporation.  All rights reserved.";
	public const string SWINS_Trademark = "InspectionXpert is a trademark of InspectionXpert Corporation";
	#endregion
	#region if File is for SOLIDWORKS Electrical, defines the Version attributes
	public const string SWE_FileVersion = "2022.0.1.5028";
	public const string SWE_AppVersion = "2022.0.1.5028";
	public const string SWE_VERSION_TITLE = "SOLIDWORKS Electrical 2022";


	#endregion
	/// <summary>
	/// Private so the class cannot be created.
	/// </summary>
	private SwVersion()
	{
	}

	public static string SwDocumentManagerLicenseKey()
	{
		// The array initializer makes a new array on every call, so the in-place unmasking below
		// never changes the data a later call sees.
		byte[] abBuffer =
		{
			88, 2, 76, 4, 80, 6, 85, 8, 86, 10, 71, 12, 68, 14, 76, 16,
			84, 18, 93, 20, 70, 22, 82, 24, 70, 26, 80, 28, 88, 30, 70, 32
		};

		long lCount = 2;
		long lElements = abBuffer.Length;
		long lSize = lElements / lCount;
		_ = lSize;
		string sOut = string.Empty;
		// Each byte is XORed with its 1-based index, and the & 0xFF wraps that index past 255. On
		// each odd index the byte before it is added to the result, so only even-position bytes
		// reach the output and its length is half the array's. For a four-byte array, indexes 0
		// and 2 are emitted at i = 1 and i = 3.
		for (int i = 0; i < lElements; i++)
		{
			abBuffer[i] = (byte)(abBuffer[i] ^ (((i + 1) & 0xFF)));
			// The cast to char maps each byte value 0–255 to the character with the same code.
			if ((i & 1) == 1) sOut += ((char)(Convert.ToByte(abBuffer[i - 1]))).ToString();
		}
		// An empty array would skip the loop and return an empty string.
		return sOut;
	}
}
