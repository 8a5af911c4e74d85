/*
 * Event that carries a list of icon locations under an id. The id must be non-empty, and the
 * single-icon constructor wraps its icon in a one-element array.
 */
using System;
using System.Collections.Generic;
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.GameFieldIconsComponents
{
    class IconInfosEvent : IEvent
    {
        public readonly string Id;
        public readonly IReadOnlyList<IIconLocation> Data;

        public IconInfosEvent(string id, IReadOnlyList<IIconLocation> data)
        {
            // An empty id is rejected too, with the same exception type.
            if (string.IsNullOrEmpty(id))
                throw new ArgumentNullException("IconInfosEvent - Parameter 'id' can't be null or empty");

            Id = id;
            Data = data;
        }

        public IconInfosEvent(string id, IIconLocation icon)
            : this(id, new[] { icon })
        {
        }
    }
}
