/*
 * Reads a type's scene path attribute and builds SceneMetadata from the attribute's GetPath(tag)
 * and Version. It throws InvalidOperationException when no matching attribute is found.
 */
using System;
using System.Linq;
using System.Reflection;
using ContentSystem.Scenes;

namespace SYDENOR.Common.UI
{
    public static class ResourceMetadataUtils
    {
        public static SceneMetadata GetResourceMetadata(Type t, object attributeTag = null)
        {
            var attrType = typeof(ResourcePathAttribute);
            var type = t.GetTypeInfo();
            // Takes the first attribute deriving from ResourcePathAttribute, of any subtype.
            var attr = (ResourcePathAttribute)type.GetCustomAttributes(attrType)
                .FirstOrDefault(a => attrType.GetTypeInfo().IsAssignableFrom(a.GetType().GetTypeInfo()));
            if (attr == null)
                throw new InvalidOperationException(string.Format("Type \"{0}\" has no {1} defined", type.Name, nameof(ResourcePathAttribute)));

            return new SceneMetadata(attr.GetPath(attributeTag), attr.Version);
        }

        public static SceneMetadata GetResourceMetadata<TAttr>(this Type t, object attributeTag = null) where TAttr : ResourcePathAttribute
        {
            var attrType = typeof(TAttr);
            var type = t.GetTypeInfo();
            // Exact type match: asking for SceneResourceAttribute does not pick up a
            // RemoteSceneResourceAttribute.
            var attr = (TAttr)type.GetCustomAttributes(attrType).FirstOrDefault(a => a.GetType() == attrType);
            if (attr == null)
                throw new InvalidOperationException(string.Format("Type \"{0}\" has no {1} defined", type.Name, typeof(TAttr).Name));

            return new SceneMetadata(attr.GetPath(attributeTag), attr.Version);
        }

        public static string GetContentNodeKey<TAttr>(Type t, object attributeTag = null)
            where TAttr : ResourcePathAttribute
        {
            // Keeps only the folder part of the resolved path, as PathUtils.GetFolderPath computes
            // it.
            return PathUtils.GetFolderPath(GetResourceMetadata<TAttr>(t, attributeTag).Path);
        }
    }
}
