/*
 * Extends the DevExpress field-list icon provider so that columns whose names start with "CDim_"
 * get their own type icons, appended after the base icon set. CreateSvgImageCollection records the
 * size of the base collection, then loads the extra SVG images and fills a map from type to
 * offset. GetColumnImageIndex adds that offset to the recorded base size. CreateSvgImageCollection
 * must run before GetColumnImageIndex; until it does, the map is null and every column falls back
 * to the base index.
 */
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Data.Browsing.Design;
using DevExpress.Images;
using DevExpress.Utils.Svg;

namespace Lorvomex.WebAPI.Module.RepX.Customization
{
	internal class CustomFieldsColumnImageProvider : ColumnImageProvider
	{
		private Dictionary<TypeSpecifics, int> customFieldsImages;

		private int customFieldsBaseIndex;

		private void AddImageForType(List<SvgImage> images, TypeSpecifics type)
		{
			var svgImage = ImageResourceCache.Default.GetSvgImage("svgimages/snap/" + type.ToString().ToLower() + ".svg");
			if (svgImage != null)
			{
				// The offset is the list position before the add, so only types whose image loaded
				// get an entry. For example, if the Float image is missing, DateTime gets offset
				// 1.
				customFieldsImages[type] = images.Count;
				images.Add(svgImage);
			}
		}

		private List<SvgImage> CreateCustomFieldsImages()
		{
			customFieldsImages = new Dictionary<TypeSpecifics, int>();
			var list = new List<SvgImage>();
			AddImageForType(list, TypeSpecifics.Integer);
			AddImageForType(list, TypeSpecifics.Float);
			AddImageForType(list, TypeSpecifics.DateTime);
			AddImageForType(list, TypeSpecifics.DateTimeOffset);
			AddImageForType(list, TypeSpecifics.Boolean);
			// Null when no image loaded, so the caller appends nothing.
			if (list.Count <= 0)
			{
				return null;
			}
			return list;
		}

		public override int GetColumnImageIndex(PropertyDescriptor property, TypeSpecifics specifics)
		{
			if (property != null && property.Name?.StartsWith("CDim_") == true && customFieldsImages?.Count > 0 && customFieldsImages.TryGetValue(specifics, out int value))
			{
				return customFieldsBaseIndex + value;
			}
			return base.GetColumnImageIndex(property, specifics);
		}

		public override SvgImageCollection CreateSvgImageCollection()
		{
			SvgImageCollection svgImageCollection = base.CreateSvgImageCollection();
			// For example, with 40 base images the first custom image sits at index 40.
			customFieldsBaseIndex = svgImageCollection.Count;
			List<SvgImage> list = CreateCustomFieldsImages();
			if (list != null)
			{
				svgImageCollection.AddRange(list);
			}
			return svgImageCollection;
		}
	}
}
