/*
 * Holds twelve event type names as public static strings, read through the class rather than an
 * instance. They are not readonly, so an assignment anywhere changes them process-wide.
 */
namespace Belvidex.Applications.Crm.Api.Social.HigherLogic
{
  public class HigherLogicEventTypes
  {
    /// <summary>
    /// Empty constructor; an instance carries no data.
    /// </summary>
    public HigherLogicEventTypes()
    { }

    public static string ChapterMeeting = "Chapter Meeting";
    public static string CommitteeMeeting = "Committee Meeting";
    public static string CommunityEvent = "Community Event";
    public static string CommunityWorkshop = "Community Workshop";
    public static string Conference = "Conference";
    public static string ExecutiveRetreat = "Executive Retreat";
    public static string MemberTraining = "Member Training";
    public static string ProfessionalDevelopment = "Professional Development";
    public static string Seminar = "Seminar";
    public static string SimpleMeeting = "Simple Meeting";
    public static string Symposium = "Symposium";
    public static string Webinar = "Webinar";
  }
}
