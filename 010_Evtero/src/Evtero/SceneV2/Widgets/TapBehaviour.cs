using System;

namespace Evtero.SceneV2.Widgets
{
    /// <summary>
    /// Поведение нажатия.
    /// </summary>
    public abstract class TapBehaviour
    {
        /// <summary>
        /// Порог.
        /// </summary>
        public float Threshold { get; set; }

        /// <summary>
        /// Событие, вызывающееся при нажатии.
        /// </summary>
        public Action<Point> PointTouch;

        /// <summary>
        /// Событие, вызывающееся при отжатии.
        /// </summary>
        public Action<Point> PointTouchUp;

        /// <summary>
        /// Метод, вызывающийся при нажатии.
        /// </summary>
        /// <param name="p">Точка нажатия.</param>
        public abstract void OnDown(Point p);

        /// <summary>
        /// Метод, вызывающийся при перемещении.
        /// </summary>
        /// <param name="p1">Первая точка перемещения.</param>
        /// <param name="p2">Вторая точка перемещения.</param>
        public abstract void OnMove(Point p1, Point p2);

        /// <summary>
        /// Метод, вызывающийся при отжатии.
        /// </summary>
        /// <param name="p1">Первая точка перемещения.</param>
        /// <param name="p2">Вторая точка перемещения.</param>
        public abstract void OnUp(Point p1, Point p2);

        /// <summary>
        /// Вызов события PointTouch.
        /// </summary>
        /// <param name="point">Точка нажатия.</param>
        protected void DoPointTouch(Point point)
        {
            if (PointTouch != null)
                PointTouch(point);
        }

        /// <summary>
        /// Вызов события PointTouchUp.
        /// </summary>
        /// <param name="point">Точка нажатия.</param>
        protected void DoPointTouchUp(Point point)
        {
            if (PointTouchUp != null)
                PointTouchUp(point);
        }
    }

    /// <summary>
    /// Поведение по умолчанию для объекта нажатия.
    /// </summary>
    public class DefaultTapBehaviour : TapBehaviour
    {
        private bool capture;

        /// <summary>
        /// Конструктор.
        /// </summary>
        public DefaultTapBehaviour()
        {
            capture = false;
        }

        #region TapBehaviour members

        /// <summary>
        /// Реализация метода OnDown.
        /// </summary>
        public override void OnDown(Point p)
        {
            capture = true;
            DoPointTouch(p);
        }

        /// <summary>
        /// Реализация метода OnMove.
        /// </summary>
        public override void OnMove(Point p1, Point p2)
        {
            float dx = p1.X - p2.X;
            float dy = p1.Y - p2.Y;

            if (dx*dx + dy*dy > Threshold)
                capture = false;
        }

        /// <summary>
        /// Реализация метода OnUp.
        /// </summary>
        public override void OnUp(Point p1, Point p2)
        {
            if (capture)
                DoPointTouchUp(p2);
        }

        #endregion
    }
}
