// Stand-in for the host application's COM interop API (namespace EwAPI.Base): only the members
// that the SDK calls, in the form that it calls them. The host itself is not part of this project.
namespace EwAPI.Base
{
    public interface EwCommandX
    {
        string getName(out EwErrorCode errorCode);

        EwErrorCode execute(EwCommandContextX commandContextX);
    }

    public interface EwRibbonQuickAccessControlX
    {
        int getControlCount(out EwErrorCode errorCode);

        EwRibbonControlX getControlAt(int index, out EwErrorCode errorCode);

        EwRibbonControlX insertControlAt(int position, EwRibbonControlType controlType, string command, out EwErrorCode errorCode);

        EwErrorCode removeControlAt(int index);
    }

    public interface EwCaptionBarX
    {
        EwCaptionBarControlX addControl(string command, out EwErrorCode errorCode);

        EwErrorCode removeControl(EwCaptionBarControlX control);
    }

    public interface EwCaptionBarControlX
    {
        EwErrorCode setCaption(string caption);

        EwErrorCode setIconFromImage(string imagePath, uint transparentColor);

        EwErrorCode setToolTip(string toolTip);

        EwErrorCode setStyle(EwCaptionBarPushButtonStyle style);
    }
}
