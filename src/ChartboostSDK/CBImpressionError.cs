using UnityEngine;

namespace ChartboostSDK {
	/// <summary>
	/// Members up to NoAdFound take values 0 to 6. ImpressionAlreadyVisible is set to 8, so 7 is
	/// skipped and every later member shifts up by one. Keep these values as they are, since they
	/// must match error codes outside this file.
	/// </summary>
	public enum CBImpressionError {

		Internal, // Used for "internal error" and "no cached ad"
		InternetUnavailable, //No network connection is available
		TooManyConnections, //Too many connections are in process
		WrongOrientation,//An ad with a wrong orientation (one that is not the current) was returned
		FirstSessionInterstitialsDisabled,//The first session is enabled
		NetworkFailure,//There was an error while communicating with the network
		NoAdFound,//No ad is available
		ImpressionAlreadyVisible = 8, //An ad is already visible
		NoHostActivity,//A context or root Activity is missing
		UserCancellation, //the age-gate or other activity was closed by the user

		InvalidLocation, //Invalid location
		VideoUnAvailable,// Video asset is unavailable
		VideoIdMissing,//No video available
		ErrorPlayingVideo,//Player failed to initiate the video sequence
		InvalidResponse, //Response lacks required values

		AssetsDownloadFailure, //Assets are missing or could not be downloaded
		ErrorCreatingView, // An error occurred while creating a view
		ErrorDisplayingView //An error occurred while trying to display the view
	}

}
