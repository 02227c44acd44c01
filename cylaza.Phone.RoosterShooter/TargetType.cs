/*
 * Defines three target kinds and two start positions whose values are 0 and 800.
 */
namespace cylaza.Phone.RoosterShooter
{
  public enum TargetType
  {
    Brown,
    White,
    Police
  };

  public enum EStartPosition
  {
    StartLeftPosition = 0,
    StartRightPosition = 800
  };
}
