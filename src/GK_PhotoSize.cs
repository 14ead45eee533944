/// <summary>
/// Photo sizes, where the zero default selects GKPhotoSizeSmall rather than GKPhotoSizeNormal.
/// </summary>
public enum GK_PhotoSize {
    GKPhotoSizeSmall,
    GKPhotoSizeNormal
}
