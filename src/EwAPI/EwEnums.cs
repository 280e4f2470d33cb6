namespace EwAPI
{
	/// <summary>
	/// <para>This enumerated data type contains types of paths to files and folders (for files</para>
	/// <para>in a specific folder, for example).<br />
	///  Note: No ending backslash is retrieved.</para>
	/// </summary>
	[System.Runtime.InteropServices.Guid("CA92D4AA-598C-4AA5-A40F-27D423DF7025")]
	public enum EwApplicationFolderPathValue
	{

		/// <summary>
		/// <para>This enumerator corresponds to the path to the folder containing</para>
		/// <para>software temporary files.</para>
		/// </summary>
		kApplicationFolderTemporary,

		/// <summary>
		/// <para>This enumerator corresponds to the path to the folder containing</para>
		/// <para>fonts files.</para>
		/// </summary>
		kApplicationFolderFonts,

		/// <summary>
		/// <para>This enumerator corresponds to the path to the folder containing</para>
		/// <para>help files.</para>
		/// </summary>
		kApplicationFolderHelp,

		/// <summary>
		/// <para>This enumerator corresponds to the path to the folder containing</para>
		/// <para>batch files.</para>
		/// </summary>
		kApplicationFolderSupport,

		/// <summary>
		/// <para>This enumerator corresponds to the path to the folder containing</para>
		/// <para>resources files for PriPDFLib.</para>
		/// </summary>
		kApplicationFolderPdfLibResources,
	}


	/// <summary>
	/// <para>This enumerated data type contains push button styles.</para>
	/// </summary>
	[System.Runtime.InteropServices.Guid("C8CCAE75-E104-4B54-843A-A242C57DB4ED")]
	public enum EwCaptionBarPushButtonStyle
	{

		/// <summary>
		/// <para>This enumerator represents an immediate action for the command associated</para>
		/// <para>with that push button (the command is performed when the end</para>
		/// <para>user clicks that push button).</para>
		/// </summary>
		kButtonNormal,

		/// <summary>
		/// <para>This enumerator is used to indicate that, in addition to an</para>
		/// <para>immediate action (if the end user clicks on that push button), some</para>
		/// <para>sub-options are available in a bottom menu; the first option in the sub-menu</para>
		/// <para>is retrieved as default option (and generally indicates the most</para>
		/// <para>frequent customization).</para>
		/// </summary>
		kButtonDropDown,

		/// <summary>
		/// <para>This enumerator is used to indicate that, in addition to an</para>
		/// <para>immediate action (if the end user clicks on that push button), some</para>
		/// <para>sub-options are available in a right menu; the first option in the</para>
		/// <para>sub-menu is retrieved as default option (and generally indicates the</para>
		/// <para>most frequent customization).</para>
		/// </summary>
		kButtonDropDownRight,

		/// <summary>
		/// <para>This enumerator is used to indicate that, in addition to an</para>
		/// <para>immediate action (if the end user clicks on that push button), some</para>
		/// <para>sub-options are available in a bottom split menu; the first option in</para>
		/// <para>the sub-menu is retrieved as default option; the last selected option</para>
		/// <para>is then retrieved as default push button.</para>
		/// </summary>
		kButtonSplitDropDown,

		/// <summary>
		/// <para>This enumerator is identical to kButtonDropDown except</para>
		/// <para>the arrow under text and image (that indicates that the</para>
		/// <para>command is available in a pull-down menu).</para>
		/// </summary>
		kButtonDropDownNoGlyph,
	}
}
