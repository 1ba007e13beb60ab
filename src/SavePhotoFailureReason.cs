namespace ImageManager
{
    /// <summary>
    /// Reasons a photo save can fail, so callers can react to the cause without inspecting
    /// exceptions. Unknown is first and so is the default value of an uninitialised field. Members
    /// have implicit numbers in declaration order, so inserting or reordering members changes the
    /// stored or compared values of the ones after them. DiscSpaceLessThenRequiredLimit and
    /// SpaceNotAvailable carry the same description but are separate values.
    /// </summary>
    public enum SavePhotoFailureReason
    {
        /// <summary>
        /// Not sure what is the reason of the failure, not even sure if a known exception has occured.
        /// </summary>
        Unknown,
        
        /// <summary>
        /// Returned if the target path is null or empty.
        /// </summary>
        EmptyPath,

        /// <summary>
        /// Returned if the target path does not exist.
        /// </summary>
        PathNotFound,

        /// <summary>
        /// Returned if the target path is in wrong format.
        /// </summary>
        InvalidPath,

        /// <summary>
        /// Returned if the target path refers to an invalid drive.
        /// </summary>
        InvalidDrive,

        /// <summary>
        /// Returned if the active user doesn't have enough privilages to write to this path.
        /// </summary>
        AccessDenied,

        /// <summary>
        /// Returned if the target path is too long.
        /// </summary>
        PathTooLong,

        /// <summary>
        /// Returned if the target is a netwrok path but it's not found.
        /// </summary>
        NetworkPathNotFound,

        /// <summary>
        /// Returned if the target path is a network path but it's invalid.
        /// </summary>
        NetworkPathInvalid,

        /// <summary>
        /// Returned if the user doesn't have permission to access the network.
        /// </summary>
        NetworkPathNotAllowed,

        /// <summary>
        /// Returned if the drive doesn't have enough space to save the image.
        /// </summary>
        DiscSpaceLessThenRequiredLimit,
        
        /// <summary>
        /// Returned if the drive doesn't have enough space to save the image.
        /// </summary>
        SpaceNotAvailable,

        /// <summary>
        /// Network location that exists but cannot be reached, as distinct from not found, invalid
        /// or not allowed.
        /// </summary>
        NetworkLocationNotAccessable,

        /// <summary>
        /// Returned if the directroy path include reserved words (Required to build a secure and robust system).
        /// </summary>
        FolderPathValidationReservedSystemKeyword,
    }
}
