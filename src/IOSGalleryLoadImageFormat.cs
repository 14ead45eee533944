/// <summary>
/// Image encodings: PNG is 0 and the default, and JPEG is 1.
/// </summary>
public enum IOSGalleryLoadImageFormat {
    PNG,
    JPEG
}
