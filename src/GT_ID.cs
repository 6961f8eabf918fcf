/// <summary>
/// Text ids of the White House trip page. The result line reuses the success and failure texts of
/// the campaign result in VoteCampaignScript.
/// </summary>
public class GT_ID {
	public const int CAM_TRIP_COMPLETED = 100085;
	public const int CAM_TRIP_FAILED = 100086;
}
