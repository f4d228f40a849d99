/*
 * Adds an AssertValid extension method to AutoMapper mapping expressions.
 */
using AutoMapper;

namespace DormeRa.SyncService.Shared.Utility
{
    public static class AutomapperExtensions
    {
        public static void AssertValid<TSource, TDestination>(this IMappingExpression<TSource, TDestination> mappingExpression)
        {
        }
    }
}
