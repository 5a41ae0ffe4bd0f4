namespace GARTARO.C1.ViewModels.Tools.Dehaze
{
	/// <summary>Holds LocalizedName values for dehaze modes. </summary>
	public class LocalizedDehazeMode
	{
		/// <summary>Initializes a new instance of the <see cref="LocalizedDehazeMode"/> class. </summary>
		public LocalizedDehazeMode(DehazeMode argMode, string argLocalizedName)
		{
			Mode = argMode;
			LocalizedName = argLocalizedName;
		}

		/// <summary> Gets the dehaze mode </summary>
		public DehazeMode Mode { get; }

		/// <summary>Gets the localized name for the mode. </summary>
		public string LocalizedName { get;}
	}
}
