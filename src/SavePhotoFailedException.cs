/*
 * Exception carrying the reason a photo save failed. It survives runtime serialization because
 * GetObjectData stores the reason as an int and the private constructor reads it back.
 */
using System;
using System.Runtime.Serialization;

namespace ImageManager
{
	[Serializable]
	public sealed class SavePhotoFailedException : Exception
	{
		public SavePhotoFailedException(SavePhotoFailureReason savePhotoFailureReason)
		{
			SavePhotoFailureReason = savePhotoFailureReason;
		}

		private SavePhotoFailedException(SerializationInfo serializationInfo, StreamingContext streamingContext) : base(serializationInfo, streamingContext)
		{
			// The key and int cast must match what GetObjectData writes, or reading the reason
			// back fails.
			SavePhotoFailureReason = (SavePhotoFailureReason)serializationInfo.GetInt32(nameof(SavePhotoFailureReason));
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue(nameof(SavePhotoFailureReason), (int)SavePhotoFailureReason);
		}

		/// <summary>
		/// Set through the constructors.
		/// </summary>
		public SavePhotoFailureReason SavePhotoFailureReason { get; private set; }
	}
}
