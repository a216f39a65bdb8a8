using mywfLavIdsJUMGZU3Nt;

namespace xogVHPvxIlV1e7cuhZ8
{
	/// <summary>
	/// Change callback; the void return means handlers send nothing back to the raiser.
	/// </summary>
	internal delegate void ChangedEventHandler(object sender, RtL0YBvYnZKS6KCc4tD e);
}
