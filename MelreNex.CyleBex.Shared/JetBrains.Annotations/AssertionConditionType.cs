/*
 * Four assertion conditions numbered from zero, so the default value is IS_TRUE.
 */
namespace JetBrains.Annotations
{
  public enum AssertionConditionType
  {
    IS_TRUE = 0,
    IS_FALSE = 1,
    IS_NULL = 2,
    IS_NOT_NULL = 3
  }
}
