/*
 * Keeps scene objects only for the data items now visible in a scroll area, and gets them from and
 * returns them to an IDataViewBinding. Subclasses report which indexes are visible and where they
 * sit. UpdateContent reuses the existing context for each of those indexes and asks the binding
 * for new ones. FlushCache hands every context that is no longer visible back to the binding. The
 * pass runs on every scroll and on size-mode, binding and model changes, and each pass is
 * bracketed by BeginUpdateContent and EndUpdateContent.
 */
using System.Collections.Generic;
using Evtero.Events;
using Evtero.MVC;
using Evtero.Scene;


namespace Evtero
{
  namespace SceneV2.Widgets
  {
    public abstract class AbstractItemView: ScrollArea
    {
      public event System.Action<Index> IndexTouch;
      public event System.Action<Index> IndexTouchUp;

      protected AbstractModel model;
      protected SizeMode sizeMode;

      /// <summary>
      /// Contexts on screen after the last content pass, in visible order; tempList is the scratch
      /// list the next pass fills before the two are swapped.
      /// </summary>
      private LinkedList<ScrollItemContext> currentList;
      private LinkedList<ScrollItemContext> tempList;

      private IDataViewBinding binding;

      public AbstractItemView(Game game, IDataViewBinding binding): base(game, Size.Empty)
      {
        // The field starts null, so the setter flushes nothing here, and OnBindingChanged does no
        // work before initialization; the lists can therefore be created after this call.
        Binding = binding;
        
        currentList = new LinkedList<ScrollItemContext>();
        tempList = new LinkedList<ScrollItemContext>();
        
        // Every change of scroll offset recomputes which items are visible and moves the reused
        // ones to their new rectangles.
        Scroll += (Vector2D offset) => { UpdateContent(true); };
      }

      public override void Initialize()
      {
        if (IsInitialized == false)
        {
          base.Initialize();
          UpdateGeometry();
          UpdateContent(true);
        }
      }

      public override void Deinitialize()
      {
        if (IsInitialized == true)
        {
          // Returns every live context to the binding before the base teardown.
          FlushCache();
        }

        base.Deinitialize();
      }

      public void AddContent(IScrollItem itemView)
      {
        if (itemView != null)
        {
          // Each view must be a SceneObject; any other type makes the cast throw
          // InvalidCastException.
          for (int i = 0; i < itemView.Views.Count; ++i)
          {
            SceneObject view = (SceneObject)itemView.Views[i];
            contentView.AddChild(view);
          }
        }
      }

      public void RemoveContent(IScrollItem itemView, ComponentRemoveMode mode)
      {
        if (itemView != null)
        {
          for (int i = 0; i < itemView.Views.Count; ++i)
          {
            SceneObject view = (SceneObject)itemView.Views[i];
            contentView.RemoveChild(view, mode);
          }
        }
      }

      public abstract List<VisualIndex> VisibleIndexes();
      public abstract RectangleF VisualRect(Index index);

      public SizeMode SizeMode
      {
        get
        {
          return sizeMode;
        }
        set
        {
          // Assigning the same mode again does nothing; a new mode rebuilds geometry and content
          // only once initialized.
          if (sizeMode != value)
          {
            sizeMode = value;
            if (IsInitialized == true)
            {
              UpdateGeometry();
              UpdateContent(true);
            }
          }
        }
      }

      public virtual AbstractModel DataModel
      {
        get
        {
          return model;
        }
        set
        {
          // Moves the data-change subscription from the old model to the new one, then rebuilds,
          // even when the same model is assigned again.
          if (model != null)
          {
            model.DataChanged -= OnModelChanged;
          }

          model = value;

          if (model != null)
          {
            model.DataChanged += OnModelChanged;
          }

          OnModelChanged();
        }
      }

      public IDataViewBinding Binding
      {
        get
        {
          return binding;
        }
        set
        {
          if (binding != null)
          {
            // Contexts are flushed while the old binding is still set, because FlushCache returns
            // them through Binding.CacheItemContext.
            FlushCache();
            binding.ItemSizeChanged -= OnObjectSizeChanged;
          }

          binding = value;

          if (binding != null)
          {
            binding.ItemSizeChanged += OnObjectSizeChanged;
          }

          OnBindingChanged();
        }   
      }

      protected void UpdateContent(bool setNewPositions)
      {
        if (DataModel != null)
        {
          BeginUpdateContent();

          // Example: with A, B and C on screen and B, C and D now visible, B and C move from
          // currentList to tempList and D is created. A stays in currentList, so FlushCache caches
          // it, and the swap makes B, C and D current.
          List<VisualIndex> visible = VisibleIndexes();
          int visibleCount = visible.Count;
          for (int i = 0; i < visibleCount; ++i)
          {
            VisualIndex index = visible[i];
            LinkedListNode<ScrollItemContext> node = null;

            // Linear search by index, so one pass costs the visible count times the current count
            // comparisons.
            node = currentList.First;
            while (node != null)
            {
              if (node.Value.Index == index.Index)
              {
                break;
              }
              
              node = node.Next;
            }

            ScrollItemContext context;
            if (node == null) 
            {
              Index dataIndex = index.Index;
              context = Binding.CreateItemContext(dataIndex, DataModel.Data(dataIndex));
              if (context.ScrollItem != null)
              {
                context.SetOrder(model.OrderRole(dataIndex));
                IReadOnlyList<GameComponent> views = context.ScrollItem.Views;
                for (int j = 0; j < views.Count; ++j)
                {
                  SceneObject view = (SceneObject)views[j];
                  view.Model.Position = new Vector2D(index.VisualRect.X, index.VisualRect.Y);
                  if (sizeMode == SizeMode.Fit)
                  {
                    // Fit mode truncates the visual rectangle to whole units, so a width of 99.7
                    // becomes 99.
                    view.Model.Size = new Size((int)index.VisualRect.Width, (int)index.VisualRect.Height);
                  }
                }

                if (sizeMode == SizeMode.Scroll)
                {
                  // Scroll mode instead reports the item's own size so the subclass can lay
                  // content out around it.
                  Size size = context.ScrollItem.ItemSize;
                  SetContentSize(size, dataIndex);
                }
                
                AddContent(context.ScrollItem);
              }
            }
            else 
            {
              context = node.Value;
              if (context.ScrollItem != null)
              {
                // Passing false leaves reused items where they are and only places newly created
                // ones.
                if (setNewPositions == true)
                {
                  IReadOnlyList<GameComponent> views = context.ScrollItem.Views;
                  for (int j = 0; j < views.Count; ++j)
                  {
                    SceneObject view = (SceneObject)views[j];
                    view.Model.Position = new Vector2D(index.VisualRect.X, index.VisualRect.Y);
                  }
                }
              }
              // Removing the match means whatever stays in currentList after the loop is no longer
              // visible.
              currentList.Remove(node);
            }

            tempList.AddLast(context);
          }

          FlushCache();
          
          LinkedList<ScrollItemContext> tempPointer = tempList;
          tempList = currentList;
          currentList = tempPointer;

          EndUpdateContent();
        }
      }

      protected void OnObjectSizeChanged(IScrollItem so, Size size)
      {
        LinkedListNode<ScrollItemContext> node = null;

        node = currentList.First;
        while (node != null)
        {
          ScrollItemContext item = node.Value;
          IScrollItem element = item.ScrollItem;
          // Only the first context holding this scroll item gets the size; a size reported by an
          // item not on screen is ignored.
          if (element != null && element.Equals(so))
          {
            BeginUpdateContent();
            SetContentSize(size, node.Value.Index);
            EndUpdateContent();

            break;
          }

          node = node.Next;
        }
      }

      protected virtual void OnModelChanged(Index leftTop, Index rightBottom, int role)
      {
        // Ignores ranges that are invalid, that span two models or that come from a model other
        // than the current one.
        if (IsInitialized == true && leftTop.IsValid == true && rightBottom.IsValid == true &&
            leftTop.Model == rightBottom.Model && leftTop.Model == DataModel)
        {
          LinkedListNode<ScrollItemContext> node = null;
          List<LinkedListNode<ScrollItemContext>> invalidNodes = 
            new List<LinkedListNode<ScrollItemContext>>();
          
          node = currentList.First;
          while (node != null)
          {
            Index index = node.Value.Index;
            ScrollItemContext context = node.Value;
            IScrollItem binding = context.ScrollItem;
            // The range is inclusive at both corners: from row 2, column 0 to row 4, column 1, the
            // cell at row 3, column 1 is updated and row 5 is not.
            if (index.Column >= leftTop.Column && index.Column <= rightBottom.Column && 
                index.Row >= leftTop.Row && index.Row <= rightBottom.Row) 
            {
              // When the binding cannot update the item in place, the context is cached and its
              // views removed, so the rebuild below creates a fresh one.
              if (binding == null || Binding.SetData(index, binding, DataModel.Data(index), role) == false)
              {
                Binding.CacheItemContext(context);
                RemoveContent(binding, ComponentRemoveMode.Remove);

                // Nodes are collected and removed after the walk so node.Next stays usable during
                // it.
                invalidNodes.Add(node);
              }
              else if (sizeMode == SizeMode.Scroll)
              {
                Size size = binding.ItemSize;
                SetContentSize(size, index);
              }
            }

            node = node.Next;
          }

          int count = invalidNodes.Count;
          for (int i = 0; i < count; ++i)
          {
            currentList.Remove(invalidNodes[i]);
          }

          // Rebuilds only the removed items; the surviving items keep their positions.
          UpdateContent(false);
        }
      }

      protected abstract void BeginUpdateContent();
      protected abstract void EndUpdateContent();
      protected abstract void UpdateGeometry();
      protected abstract void SetContentSize(Size size, Index index);

      protected virtual void DoIndexTouch(Index index)
      {
        if (IndexTouch != null)
        {
          IndexTouch(index);
        }
      }
      
      protected virtual void DoIndexTouchUp(Index index)
      {
        if (IndexTouchUp != null)
        {
          IndexTouchUp(index);
        }
      }

      protected virtual void OnBindingChanged() 
      {
        if (IsInitialized == true)
        {
          UpdateGeometry();
          UpdateContent(true);
        }
      }

      protected virtual void OnModelChanged()
      {
        if (IsInitialized == true)
        {
          // Every live context goes back to the binding before the rebuild, so nothing built from
          // the previous model stays on screen.
          FlushCache();
          UpdateGeometry();
          UpdateContent(true);
        }
      }

      private void FlushCache()
      {
        LinkedListNode<ScrollItemContext> node = null;
        
        node = currentList.First;
        while (node != null)
        {
          ScrollItemContext item = node.Value;
          // RemoveContent skips a null scroll item, but the context is still handed back to the
          // binding.
          RemoveContent(item.ScrollItem, ComponentRemoveMode.Remove);
          Binding.CacheItemContext(item);
          node = node.Next;
        }

        currentList.Clear();
      }

      protected override void Dispose(bool disposing)
      {
        if (disposing == true)
        {
          if (binding != null)
          {
            // The view disposes the binding it was given, so that binding must not be shared with
            // an object that outlives this view.
            binding.Dispose();
          }
        } 

        base.Dispose(disposing);
      }
    }
  }
}
