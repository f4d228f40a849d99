/*
 * Four dictionary kinds numbered 1 to 4; the default value 0 matches no member.
 */
namespace MelreNex.CyleBex.Shared.Enumeration
{
  public enum VocabDictionaryType
  {
    Legacy = 1,
    Accountant = 2,
    Franchise = 3,
    QBOA = 4
  }
}
