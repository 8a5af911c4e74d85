/*
 * Keeps one scroll per key, each made of a table of elements and its slider. AddScrollForId builds
 * a scroll hidden, SetActiveScroll makes one visible and hides the previous one, and the update
 * methods invalidate the table data models.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Content;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI.ModelView;
using SYDENOR.Common.View;
using BRITEVEX.CommonViews.Scroll;

namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts
{
  public class ScrollCollection<T>
  {
    private readonly UIFactory _uiFactory;
    private readonly IHierarchicContentManager _contentManager;
    private readonly Dictionary<T, Scroll> _scrolls;
    private Scroll _currentScroll;

    public ScrollCollection(UIFactory uiFactory, IHierarchicContentManager contentManager)
    {
      _uiFactory = uiFactory;
      _contentManager = contentManager;
      _scrolls = new Dictionary<T, Scroll>();
    }

    public void AddScrollForId(List<object> elements, T id, DataViewBindingEx binding, ContainerNode scrollContainer, ContainerNode sliderContainer)
    {
      // A repeated id is ignored, so new elements are not applied to the existing scroll.
      if (_scrolls.ContainsKey(id))
        return;

      // The table is sized to scrollContainer's bounds and the slider to sliderContainer's; both
      // are initialized before being added as children.
      TableNode scrollArea = ModelViewUtils.CreateTableNode(scrollContainer.Game, binding, scrollContainer.BoundingRect.Size(), 1);
      SliderContainer slider = this._uiFactory.CreateSliderForScroll(scrollArea, sliderContainer.BoundingRect.Size(), _contentManager);
      scrollArea.DataModel = new SimpleListModel<object>(elements);
      scrollArea.Initialize();
      slider.Initialize();
      scrollContainer.AddChild(scrollArea);
      sliderContainer.AddChild(slider);
      var scroll = new Scroll(scrollArea, slider);
      scroll.Visible = false;
      _scrolls.Add(id, scroll);      
    }

    public void SetActiveScroll(T id)
    {
      // An unknown id, or the id that is already active, leaves visibility unchanged.
      if (!_scrolls.ContainsKey(id))
        return;

      var newScroll = _scrolls[id];

      if (_currentScroll == newScroll)
        return;

      // The new scroll is shown before the previous one, if there is one, is hidden.
      newScroll.Visible = true;
      if (_currentScroll != null)
        _currentScroll.Visible = false;

      _currentScroll = newScroll;
    }

    public void UpdateScroll(params T[] ids)
    {
      foreach (T id in ids)
      {
        if (_scrolls.TryGetValue(id, out var scroll))
        {
          // Ids without a scroll are skipped; each table found has its data model invalidated from
          // index 0.
          if (scroll != null)
            scroll.ScrollArea?.DataModel.Invalidate(0);
        }
      }
    }

    public void UpdateAll()
    {
      foreach (var scroll in _scrolls)
        scroll.Value.ScrollArea?.DataModel.Invalidate(0);
    }

    public bool TryGetScrollById(T id, out Scroll scroll)
    {
      return _scrolls.TryGetValue(id, out scroll);
    }

    public void ClearScrolls()
    {
      // Empties only the dictionary. The nodes stay in their containers and _currentScroll keeps
      // its reference, so a later SetActiveScroll still hides that old scroll.
      _scrolls.Clear();
    }
  }

  public sealed class Scroll
  {
    public readonly SliderContainer Slider;
    public readonly TableNode ScrollArea;

    public Scroll(TableNode scrollArea, SliderContainer slider)
    {
      ScrollArea = scrollArea;
      Slider = slider;
    }

    public bool Visible
    {
      set
      {
        ScrollArea.Hidden = !value;
        Slider.Hidden = !value;
      }
    }
  }
}
