/*
 * Scrolls a child content object inside a fixed viewport by keeping the content's position equal
 * to the negated scroll offset. Touch down, move, up and cancel events go to a ScrollBehavior,
 * which reports each new position back through ChangePosition to SetContentOffset. That method
 * moves the content, updates the scroll bars and raises Scroll. The same touches reach a
 * TapBehaviour in local coordinates. An animated ScrollTo blocks dragging until the behaviour
 * raises ScrollFinished, and both behaviours get defaults in Initialize when none was assigned.
 */
using System;
using Evtero.Events;
using Evtero.Content;
using Evtero.Input;
using Evtero.Scene;


namespace Evtero
{
  namespace SceneV2.Widgets
  {
    public class ScrollArea: SceneObject
    {
      public event Action<Vector2D> Scroll;

      protected IScrollBar hBar;
      protected IScrollBar vBar;
      protected ScrollBehavior scrollBehavior;
      protected SceneObject contentView;
      /// <summary>
      /// True between a touch down and its up or cancel while drags are accepted.
      /// </summary>
      bool isDragging;
      /// <summary>
      /// Set by an animated ScrollTo and cleared in OnScrollFinished; while it is true, touches do
      /// not drag the content.
      /// </summary>
      bool isScrolling;
      ScrollEventFilter filter;
      float moveThreshold;
      Touch prevTouch;
      /// <summary>
      /// The first move after a touch down only shows the scroll bars and moves nothing.
      /// </summary>
      bool firstMove;
      static float MOVE_THRESHOLD = 225.0f;
      public ScrollArea(Game game, Size contentSize) : base(game, null)
      {
        IsTouchable = true;

        contentView = new SceneObject(game, null);
        contentView.Model.Size = contentSize;
        // contentView is the only object that moves during scrolling, so items are added to it and
        // not to this object.
        components.Add(contentView);

        filter = new ScrollEventFilter(contentView);
        // The threshold reaches the event filter here; tapBehaviour is still null, so the tap
        // behaviour does not get it from this call.
        Threshold = MOVE_THRESHOLD;
        EventFilters.Add(filter);
      }

      public override void Initialize()
      {
        if (IsInitialized == false)
        {
          base.Initialize();

          if (TapBehaviour == null)
          {
            TapBehaviour = new DefaultTapBehaviour();
          }

          if (ScrollBehaviour == null)
          {
            ScrollBehaviour = new BounceableScrollBehavior(FramePulse);
          }

          // With no size of its own, the area takes its parent's size, and the touchable area then
          // defaults to the whole area.
          if (Model.size.Equals(Size.Empty) == true && SceneParent != null)
          {
            Model.Size = SceneParent.Model.size;
          }

          if (TouchableArea.Equals(Rectangle.Empty))
          {
            TouchableArea = new Rectangle(0, 0, Model.size.Width, Model.size.Height);
          }

          // Bars and behaviour get their sizes here, so it is fine to assign them before
          // initialization.
          UpdateScrollBarParams();
          InitBehavior();
        }
      }

      public override void Deinitialize()
      {
        if (IsInitialized == true)
        {
          DeinitBehavior();
        }

        base.Deinitialize();
      }

      public void AddContent(SceneObject item)
      {
        if (item != null)
        {
          contentView.AddChild(item);
        }
      }

      public void RemoveContent(SceneObject item, ComponentRemoveMode mode)
      {
        if (item != null)
        {
          contentView.RemoveChild(item, mode);
        }
      }

      public virtual void ScrollTo(Vector2D p, bool animated = true)
      {
        // A non-animated scroll leaves drags enabled.
        isScrolling = animated;

        if (scrollBehavior != null)
        {
          // The delta is the distance from the current position to -p: at position (0, -100) with
          // target offset (0, 300) it is (0, -200), which ends at position (0, -300).
          scrollBehavior.Move(contentView.Model.Position, 
            -contentView.Model.Position.X - p.X, -contentView.Model.Position.Y - p.Y, 0, animated);
        }
      }

      public virtual Size ContentSize
      {
        get
        {
          return contentView.Model.size;
        }
        set
        {         
          if (contentView.Model.size.Equals(value) == false)
          {
            // A new size changes the scroll limits, so the bars and the behaviour are told at
            // once.
            contentView.Model.Size = new Size(value.Width, value.Height);
            UpdateScrollBarParams();

            if (scrollBehavior != null)
            {
              scrollBehavior.SetParams(Model.size, contentView.Model.size);
            }
          }
        }
      }

      public Vector2D ContentOffset
      {
        get
        {
          // Position (-40, -120) reads as offset (40, 120).
          return new Vector2D(-contentView.Model.Position.X, -contentView.Model.Position.Y);
        }
        set
        {
          if (scrollBehavior != null)
          {
            // Same delta as ScrollTo, applied without animation and without touching isScrolling.
            scrollBehavior.Move(contentView.Model.Position, 
              -contentView.Model.Position.X - value.X, -contentView.Model.Position.Y - value.Y, 0, false);
          }
        }
      }

      public float Threshold
      {
        get
        {
          return moveThreshold;
        }
        set
        {
          // Only a tap behaviour assigned before this call gets the value; one assigned later
          // keeps its own.
          if (tapBehaviour != null)
          {
            tapBehaviour.Threshold = value;
          }
          
          filter.Threshold = value;
          moveThreshold = value;
        }
      }

      protected void SetContentOffset(Vector2D offset)
      {
        // Called through the behaviour's ChangePosition; offsets are positive into the content, so
        // the position is their negation.
        contentView.Model.Position = new Vector2D(-offset.X, -offset.Y);
        UpdateScrollBars();
        
        if (Scroll != null)
        {
          Scroll(offset);
        }
      }

      private TapBehaviour tapBehaviour;
      public TapBehaviour TapBehaviour
      {
        get
        {
          return tapBehaviour;
        }
        set
        {
          if (tapBehaviour != null)
          {
            tapBehaviour.PointTouch -= OnPointTouch;
            tapBehaviour.PointTouchUp -= OnPointTouchUp;
          }

          tapBehaviour = value;
          if (tapBehaviour != null)
          {
            tapBehaviour.PointTouch += OnPointTouch;
            tapBehaviour.PointTouchUp += OnPointTouchUp;
          }
        }
      }

      protected virtual void OnPointTouch(Point point) {}
      protected virtual void OnPointTouchUp(Point point) {}

      protected override void OnTouch (AbstractTouchEvent e)
      {
        base.OnTouch (e);

        TouchEvent touchEvt = e as TouchEvent;
        MoveEvent moveEvt = e as MoveEvent;
        UpEvent upEvt = e as UpEvent;
        CancelTouchEvent cancelEvt = e as CancelTouchEvent;

        // Drags are ignored during an animated ScrollTo, while taps below are still reported.
        if (isScrolling == false && scrollBehavior != null)
        {
          if (touchEvt != null)
          {
            isDragging = true;
            prevTouch = e.Touch;
            
            scrollBehavior.Down(contentView.Model.Position);
            firstMove = true;
          }
          else if (moveEvt != null)
          {
            if (isDragging == true)
            {
              // The first move's distance is dropped but prevTouch still advances. With a down at
              // y 200 and moves to 190 and then 170, the content scrolls by -20 only, with the
              // time between those two moves.
              if (firstMove == true)
              {
                ShowScrollBars();
                firstMove = false;
              }
              else
              {
                float offsetX = moveEvt.MoveTouch.Location.X - prevTouch.Location.X;
                float offsetY = moveEvt.MoveTouch.Location.Y - prevTouch.Location.Y;
                float offsetT = moveEvt.MoveTouch.Time - prevTouch.Time;
                scrollBehavior.Move(contentView.Model.Position, offsetX, offsetY, offsetT, false);
              }
              
              prevTouch = moveEvt.MoveTouch;
            }
          }
          else if (upEvt != null)
          {
            if (isDragging == true)
            {
              isDragging = false;

              // The final delta and the time since the last move are passed to Up.
              float offsetX = upEvt.UpTouch.Location.X - prevTouch.Location.X;
              float offsetY = upEvt.UpTouch.Location.Y - prevTouch.Location.Y;
              float offsetT = upEvt.UpTouch.Time - prevTouch.Time;
              scrollBehavior.Up(contentView.Model.Position, offsetX, offsetY, offsetT);
            }
          }
          else if (cancelEvt != null)
          {
            if (isDragging == true)
            {
              isDragging = false;

              // A cancelled touch ends the drag the same way as a lift.
              float offsetX = cancelEvt.Touch.Location.X - prevTouch.Location.X;
              float offsetY = cancelEvt.Touch.Location.Y - prevTouch.Location.Y;
              float offsetT = cancelEvt.Touch.Time - prevTouch.Time;
              scrollBehavior.Up(contentView.Model.Position, offsetX, offsetY, offsetT);
            }
          }
        }

        if (tapBehaviour != null)
        {
          if (touchEvt != null)
          {
            // Tap points are converted to local coordinates and truncated to integers; cancelled
            // touches are not forwarded.
            Vector2D point = new Vector2D(e.Touch.Location);
            Vector2D realPoint = TransformWorldToLocal(point);
            tapBehaviour.OnDown(new Point((int)realPoint.X, (int)realPoint.Y));
          }
          else if (moveEvt != null)
          {
            Vector2D point = new Vector2D(moveEvt.Touch.Location);
            Vector2D realPoint = TransformWorldToLocal(point);
            Vector2D point2 = new Vector2D(moveEvt.MoveTouch.Location);
            Vector2D realPoint2 = TransformWorldToLocal(point2);
            
            // Move and up events pass both the original touch location and the current one.
            tapBehaviour.OnMove(new Point((int)realPoint.X, (int)realPoint.Y), 
              new Point((int)realPoint2.X, (int)realPoint2.Y));
          }
          else if (upEvt != null)
          {
            Vector2D point = new Vector2D(upEvt.Touch.Location);
            Vector2D realPoint = TransformWorldToLocal(point);
            Vector2D point2 = new Vector2D(upEvt.UpTouch.Location);
            Vector2D realPoint2 = TransformWorldToLocal(point2);
            
            tapBehaviour.OnUp(new Point((int)realPoint.X, (int)realPoint.Y), 
              new Point((int)realPoint2.X, (int)realPoint2.Y));
          }
        }
      }

      public ScrollBehavior ScrollBehaviour
      {
        get
        {
          return scrollBehavior;
        }
        set
        {
          // The old behaviour is always unsubscribed; the new one is wired now only when
          // initialized, and otherwise Initialize wires it.
          DeinitBehavior();

          scrollBehavior = value;
          if (IsInitialized == true)
          {
            InitBehavior();
          }
        }
      }

      private void DeinitBehavior()
      {
        if (scrollBehavior != null)
        {
          scrollBehavior.ChangePosition -= SetContentOffset;
          scrollBehavior.ScrollFinished -= OnScrollFinished;
        }
      }

      private void InitBehavior()
      {
        if (scrollBehavior != null)
        {
          scrollBehavior.SetParams(Model.size, contentView.Model.size);
          scrollBehavior.ChangePosition += SetContentOffset;
          scrollBehavior.ScrollFinished += OnScrollFinished;
        }
      }

      private void OnScrollFinished()
      {
        isScrolling = false;
        // Rounds to whole units, so -120.6 becomes -121; this change neither raises Scroll nor
        // updates the bar positions.
        contentView.Model.Position = new Vector2D((float)System.Math.Round(contentView.Model.Position.X), 
          (float)System.Math.Round(contentView.Model.Position.Y));
        HideScrollBars();
      }

      public IScrollBar HorizontalBar
      {
        get
        {
          return hBar;
        }
        set
        {
          // Before initialization the bar is only stored, and Initialize sizes it.
          hBar = value;
          if (IsInitialized == true)
          {
            UpdateScrollBarParams();
          }
        }
      }

      public IScrollBar VerticalBar
      {
        get
        {
          return vBar;
        }
        set
        {
          vBar = value;
          if (IsInitialized == true)
          {
            UpdateScrollBarParams();
          }
        }
      }

      private void UpdateScrollBars()
      {
        if (hBar != null)
        {
          // Bars only get the new position here; their sizes are set by UpdateScrollBarParams.
          hBar.UpdatePosition(contentView.Model.Position);
        }

        if (vBar != null)
        {
          vBar.UpdatePosition(contentView.Model.Position);
        }
      }

      private void ShowScrollBars()
      {
        if (hBar != null)
        {
          hBar.Show();
        }

        if (vBar != null)
        {
          vBar.Show();
        }
      }

      private void HideScrollBars()
      {
        if (hBar != null)
        {
          hBar.Hide();
        }

        if (vBar != null)
        {
          vBar.Hide();
        }
      }

      private void UpdateScrollBarParams()
      {
        // Each bar gets the viewport size, the content size and the current position.
        if (hBar != null)
        {
          hBar.UpdateSize(Model.size, contentView.Model.size);
          hBar.UpdatePosition(contentView.Model.Position);
        }

        if (vBar != null)
        {
          vBar.UpdateSize(Model.size, contentView.Model.size);
          vBar.UpdatePosition(contentView.Model.Position);
        }
      }
    }
  }
}
