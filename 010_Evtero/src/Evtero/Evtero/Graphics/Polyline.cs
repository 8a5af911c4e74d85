/*
 * Turns the points of a PolylineData into a thick textured strip. Each pair of consecutive points
 * becomes a four-vertex quad of the given width, and neighbouring quads are made to meet by moving
 * their shared corners to where their edges cross. UpdateAll rebuilds everything from scratch; it
 * runs from the constructor and from the Data and Width setters. The quads are flattened four
 * vertices at a time into VerticesHolder, which caches the flat array handed out by Vertices until
 * the next change.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Evtero.Graphics
{
    public partial class Polyline
    {
        #region Subclasses

        /// <summary>
        /// One segment's quad: vertex0 and vertex1 sit on either side of the start point, and
        /// vertex2 and vertex3 on either side of the end point. vertex0 and vertex3 share one side,
        /// and vertex1 and vertex2 the other.
        /// </summary>
        private class PolylineItem
        {
            internal VertexPosition2DColorTexture vertex0;
            internal VertexPosition2DColorTexture vertex1;
            internal VertexPosition2DColorTexture vertex2;
            internal VertexPosition2DColorTexture vertex3;

            public PolylineItem() { }
            public PolylineItem(
                VertexPosition2DColorTexture v0,
                VertexPosition2DColorTexture v1,
                VertexPosition2DColorTexture v2,
                VertexPosition2DColorTexture v3)
            {
                vertex0 = v0;
                vertex1 = v1;
                vertex2 = v2;
                vertex3 = v3;
            }

            /// <summary>
            /// The offset (0, width/2) is rotated by the segment's angle from MathHelper.AngleTo,
            /// then added to or subtracted from each end. Texture V runs 0 to 1 across the line and
            /// U runs 0 to 1 along it, and all four vertices take the start point's color. If
            /// AngleTo gives 0 for a segment from (0,0) to (10,0) with width 4, the corners are
            /// (0,-2), (0,2), (10,2) and (10,-2).
            /// </summary>
            public void Update(PolylineDataItem fromItem, PolylineDataItem toItem, float width)
            {
                float rotation = MathHelper.AngleTo(fromItem.Point, toItem.Point);

                Matrix2D matrix = Matrix2D.CreateRotation(rotation);

                float halfWidth = width / 2.0f;

                vertex0.Color = vertex1.Color = vertex2.Color = vertex3.Color = fromItem.Color;

                vertex0.TextureCoordinates.X = 0.0f;
                vertex0.TextureCoordinates.Y = 0.0f;

                vertex1.TextureCoordinates.X = 0.0f;
                vertex1.TextureCoordinates.Y = 1.0f;

                vertex2.TextureCoordinates.X = 1.0f;
                vertex2.TextureCoordinates.Y = 1.0f;

                vertex3.TextureCoordinates.X = 1.0f;
                vertex3.TextureCoordinates.Y = 0.0f;

                Vector2D point = new Vector2D(0, halfWidth);

                Matrix2D.Multiply(ref matrix, ref point, out point);

                vertex0.Position.X = fromItem.Point.X - point.X;
                vertex0.Position.Y = fromItem.Point.Y - point.Y;

                vertex1.Position.X = fromItem.Point.X + point.X;
                vertex1.Position.Y = fromItem.Point.Y + point.Y;

                vertex2.Position.X = toItem.Point.X + point.X;
                vertex2.Position.Y = toItem.Point.Y + point.Y;

                vertex3.Position.X = toItem.Point.X - point.X;
                vertex3.Position.Y = toItem.Point.Y - point.Y;
            }

            /// <summary>
            /// Crosses the infinite lines through A and through B using the determinant form. A
            /// determinant within 0.00001 of zero counts as parallel and returns false, with
            /// intersec left as the default vector. Lines (0,0)-(2,2) and (0,2)-(2,0) give Fun = -8
            /// and F1 = F2 = -8, so the crossing is (1,1).
            /// </summary>
            static bool Intersection(Vector2D startA, Vector2D endA, Vector2D startB, Vector2D endB, out Vector2D intersec)
            {
                intersec = new Vector2D();

                float Fun = (startA.X - endA.X) * (startB.Y - endB.Y) - (startA.Y - endA.Y) * (startB.X - endB.X);

                if (Math.Abs(Fun) > 0.00001f)
                {
                    float F1 = (startA.X * endA.Y - startA.Y * endA.X) * (startB.X - endB.X) - (startA.X - endA.X) * (startB.X * endB.Y - startB.Y * endB.X);
                    float F2 = (startA.X * endA.Y - startA.Y * endA.X) * (startB.Y - endB.Y) - (startA.Y - endA.Y) * (startB.X * endB.Y - startB.Y * endB.X);

                    intersec.X = F1 / Fun;
                    intersec.Y = F2 / Fun;

                    return true;
                }

                return false;
            }

            /// <summary>
            /// Joins two consecutive quads. If the angles from first to second along both side
            /// edges match, the first quad's end corners are simply snapped to the second quad's
            /// start corners. Otherwise the vertex1–vertex2 edge lines are crossed, and both quads
            /// get the crossing as their shared corner. The same is then done for the
            /// vertex0–vertex3 side, which is tried only when the first side succeeded.
            /// </summary>
            public static void Correct(Polyline.PolylineItem first, Polyline.PolylineItem second)
            {
                Vector2D intersec;

                float angle0 = MathHelper.AngleTo(first.vertex1.Position, second.vertex1.Position);
                float angle1 = MathHelper.AngleTo(first.vertex2.Position, second.vertex2.Position);

                if (Math.Abs(angle0 - angle1) < 0.00001f)
                {
                    first.vertex2.Position = second.vertex1.Position;
                    first.vertex3.Position = second.vertex0.Position;

                    return;
                }

                if (Intersection(first.vertex1.Position, first.vertex2.Position, second.vertex1.Position, second.vertex2.Position, out intersec))
                {
                    first.vertex2.Position = second.vertex1.Position = intersec;
                    if (Intersection(first.vertex0.Position, first.vertex3.Position, second.vertex0.Position, second.vertex3.Position, out intersec))
                    {
                        first.vertex3.Position = second.vertex0.Position = intersec;
                    }
                }
            }
        }

        /// <summary>
        /// Stores each PolylineItem as four consecutive vertices in one list, so item i occupies
        /// vertices 4i to 4i+3. Enumerating yields the single vertices, not items.
        /// </summary>
        private class VerticesHolder : IEnumerable
        {
            private VertexPosition2DColorTexture[] vertexArray;

            /// <summary>
            /// Rebuilds the cached array only after a change has marked the holder dirty; until
            /// then the same array instance is returned.
            /// </summary>
            public VertexPosition2DColorTexture[] Vertices
            {
                get
                {
                    if (dirty)
                    {
                        vertexArray = vertices.ToArray();
                        dirty = false;
                    }

                    return vertexArray;
                }
            }

            public IEnumerator GetEnumerator()
            {
                return this.vertices.GetEnumerator();
            }

            /// <summary>
            /// Reads build a new PolylineItem from the four vertices at 4 * index; writes overwrite
            /// those four vertices.
            /// </summary>
            public PolylineItem this[int index]
            {
                get
                {
                    int id = index << 2;

                    PolylineItem result = new PolylineItem(
                        vertices[id],
                        vertices[id + 1],
                        vertices[id + 2],
                        vertices[id + 3]);

                    return result;
                }
                set
                {
                    dirty = true;

                    int id = index << 2;

                    vertices[id] = value.vertex0;
                    vertices[id + 1] = value.vertex1;
                    vertices[id + 2] = value.vertex2;
                    vertices[id + 3] = value.vertex3;
                }
            }

            /// <summary>
            /// Inserts the four vertices in order starting at 4 * index, keeping the four-per-item
            /// layout.
            /// </summary>
            public void Insert(int index, PolylineItem item)
            {
                dirty = true;

                int id = index << 2;

                vertices.Insert(id, item.vertex0);
                vertices.Insert(id + 1, item.vertex1);
                vertices.Insert(id + 2, item.vertex2);
                vertices.Insert(id + 3, item.vertex3);
            }

            public void Add(PolylineItem item)
            {
                dirty = true;

                vertices.Add(item.vertex0);
                vertices.Add(item.vertex1);
                vertices.Add(item.vertex2);
                vertices.Add(item.vertex3);
            }

            public void RemoveAt(int index)
            {
                dirty = true;

                int id = index << 2;

                vertices.RemoveRange(id, 4);
            }

            public void Clear()
            {
                dirty = true;

                vertices.Clear();
            }

            /// <summary>
            /// Vertex count divided by four, so 12 vertices give 3 items.
            /// </summary>
            public int Count
            {
                get
                {
                    return vertices.Count >> 2;
                }
            }

            private List<VertexPosition2DColorTexture> vertices = new List<VertexPosition2DColorTexture>();
            private bool dirty = true;
        }

        #endregion

        /// <summary>
        /// The holder must exist before UpdateAll runs, because UpdateAll clears and refills it.
        /// </summary>
        public Polyline(PolylineData data, float lineWidth, bool isClosed = false)
        {
            this.lineWidth = lineWidth;
            this.data = data;
            this._isClosed = isClosed;

            this.verticesHolder = new VerticesHolder();

            UpdateAll();
        }

        public VertexPosition2DColorTexture[] Vertices
        {
            get
            {
                return verticesHolder.Vertices;
            }
        }

        public PolylineData Data
        {
            set
            {
                data = value;
                UpdateAll();
            }
        }

        public float Width
        {
            get
            {
                return lineWidth;
            }
            set
            {
                lineWidth = value;
                UpdateAll();
            }
        }

        /// <summary>
        /// n points give n - 1 segments; with 0 or 1 point the loops do nothing and the holder
        /// stays empty. All quads are built first and only then is each neighbouring pair joined,
        /// so Correct always works on finished quads. For 4 points this gives 3 quads, 2 joins and
        /// 12 vertices. A closed line adds a join between the last and first quads but no extra
        /// segment, and that closing join needs at least two segments.
        /// </summary>
        protected void UpdateAll()
        {
            int count = data.Count - 1;

            verticesHolder.Clear();

            List<PolylineItem> verticesArray = new List<PolylineItem>();

            for (int i = 0; i < count; ++i)
            {
                PolylineItem item = new PolylineItem();

                item.Update(data[i], data[i + 1], Width);

                verticesArray.Add(item);
            }

            for (int i = 0; i < count - 1; ++i)
            {
                PolylineItem.Correct(verticesArray[i], verticesArray[i + 1]);
            }

            if (_isClosed && count > 1)
            {
                PolylineItem.Correct(verticesArray[count - 1], verticesArray[0]);
            }

            for (int i = 0; i < count; ++i)
            {
                verticesHolder.Add(verticesArray[i]);
            }
        }
        
        private VerticesHolder verticesHolder;
        private PolylineData data;
        private float lineWidth;

        /// <summary>
        /// Fixed at construction and only read by UpdateAll.
        /// </summary>
        private readonly bool _isClosed;
    }
}
