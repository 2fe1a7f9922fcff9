/*
 * Composites two ImageSources into one DrawingImage. The base image is drawn at its own size from
 * the origin. The overlay is drawn over it and is placed or stretched according to the two
 * alignment arguments, which by default put it in the lower left corner.
 */
using System.Windows;
using System.Windows.Media;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles;

internal static class ImageSourceExtension
{
    public static ImageSource AddOverlay(this ImageSource image,
        ImageSource overlay,
        HorizontalAlignment horizontalAlignment = HorizontalAlignment.Left,
        VerticalAlignment verticalAlignment = VerticalAlignment.Bottom)
    {
        var group = new DrawingGroup();
        group.Children.Add(new ImageDrawing(image, new Rect(0, 0, image.Width, image.Height)));

        double left = 0;
        double top = 0;
        double width = overlay.Width;
        double height = overlay.Height;

        switch (horizontalAlignment)
        {
            case HorizontalAlignment.Center:
                // Example: a 16-wide image with an 8-wide overlay gives left = 4, centring it; an
                // overlay wider than the image gets a negative left and extends past the left
                // edge.
                left = (image.Width - overlay.Width) / 2;
                break;
            case HorizontalAlignment.Right:
                left = image.Width - overlay.Width;
                break;
            // Stretch leaves left at 0 and widens the overlay to the image width instead of moving
            // it.
            case HorizontalAlignment.Stretch:
                width = image.Width;
                break;
            case HorizontalAlignment.Left:
                break;
        }

        switch (verticalAlignment)
        {
            case VerticalAlignment.Center:
                top = (image.Height - overlay.Height) / 2;
                break;
            case VerticalAlignment.Bottom:
                // Example: a 16-high image with a 6-high overlay gives top = 10, so the overlay's
                // bottom edge meets the image's bottom edge.
                top = image.Height - overlay.Height;
                break;
            case VerticalAlignment.Stretch:
                height = image.Height;
                break;
            case VerticalAlignment.Top:
                break;
        }

        // Added second, so it is drawn on top of the base image.
        group.Children.Add(new ImageDrawing(overlay, new Rect(left, top, width, height)));
        return new DrawingImage(group);
    }
}
