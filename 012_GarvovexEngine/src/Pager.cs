/*
 * Moves page windows up or down by their own height, or to the top or bottom, so callers can step
 * through a list. Each method runs lazily: nothing changes until the result is enumerated.
 * Enumerating changes Top on the page objects the caller passed in and yields those same objects.
 * A null sequence yields one fresh Default page, and a null item is replaced by a new Default page
 * before it is moved.
 */
using System.Collections.Generic;
using System.Linq;
using Garvovex.Engine;

// ReSharper disable once CheckNamespace
namespace Garvovex.Engine
{
  public static class Pager
  {
    private const int DefaultPageSize = 20;
    private const int DefaultPageWidth = 1;

    /// <summary>
    /// Each access builds a new page, so moving one Default page never changes the next: Height 20,
    /// Width 1, Top at its default.
    /// </summary>
    public static NxPage Default => new NxPage { Height = DefaultPageSize, Width = DefaultPageWidth };
    public static IEnumerable<NxPage> Previous(IEnumerable<NxPage> nxPages)
    {
      if (nxPages == null)
      {
        yield return Default;
        yield break;
      }

      foreach (NxPage item in nxPages.Select(nxPage => nxPage ?? Default))
      {
        // No clamping: with Height 20, Top 40 becomes 20, and Top 0 becomes -20.
        item.Top -= item.Height;
        yield return item;
      }
    }

    public static IEnumerable<NxPage> Next(IEnumerable<NxPage> nxPages)
    {
      if (nxPages == null)
      {
        yield return Default;
        yield break;
      }

      foreach (NxPage item in nxPages.Select(nxPage => nxPage ?? Default))
      {
        item.Top += item.Height;
        yield return item;
      }
    }

    public static IEnumerable<NxPage> Last(IEnumerable<NxPage> nxPages,int bottom)
    {
      if (nxPages == null)
      {
        yield return Default;
        yield break;
      }

      foreach (NxPage item in nxPages.Select(nxPage => nxPage ?? Default))
      {
        // With bottom 100 and Height 20, Top becomes 80, so the page ends exactly at bottom.
        item.Top = bottom - item.Height;
        yield return item;
      }
    }

    public static IEnumerable<NxPage> First(IEnumerable<NxPage> nxPages)
    {
      if (nxPages == null)
      {
        yield return Default;
        yield break;
      }

      foreach (NxPage item in nxPages.Select(nxPage => nxPage ?? Default))
      {
        item.Top = 0;
        yield return item;
      }
    }
  }
}
