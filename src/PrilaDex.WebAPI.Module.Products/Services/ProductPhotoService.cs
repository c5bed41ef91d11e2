/*
 * Serves product photos to callers: one photo by id, encoded as Base64 at a requested quality, or
 * the photo list of a product found by id or by code. Lookups go through lazily created data
 * adapters, and the mapper turns records into view models. Re-encoding for the lower qualities is
 * handed to the Image helper and runs on a thread-pool thread.
 */
using PrilaDex.HMF.Objects;
using PrilaDex.WebAPI.Base.Extensions;
using PrilaDex.WebAPI.Base.Helpers;
using PrilaDex.WebAPI.Interface.Products.ViewModels;
using PrilaDex.WebAPI.Interface.Products.ViewModels.Prices;
using PrilaDex.WebAPI.Module.Common.DataAdapters;
using PrilaDex.WebAPI.Module.Common.Exceptions;
using PrilaDex.WebAPI.Module.Common.Extensions;
using PrilaDex.WebAPI.Module.Products.DataAdapters;
using PrilaDex.WebAPI.Module.Products.Exceptions;
using PrilaDex.WebAPI.Module.Products.Interfaces;
using PrilaDex.WebAPI.Module.Products.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using PrilaDex.WebAPI.Interface.Enums;
using Microsoft.Extensions.Logging;

namespace PrilaDex.WebAPI.Module.Products.Services
{
	public class ProductPhotoService : IProductPhotoService
    {
        /// <summary>
        /// Lazy wrappers defer creating each adapter until its Value is first read, so a GetPhotos
        /// call for a missing product never builds the photo adapter.
        /// </summary>
        private readonly Lazy<ProductPhotoDataAdapter> productPhotoDataAdapter;
		private readonly Lazy<IsExistDataAdapter> isExistDataAdapter;
        private readonly Interfaces.Mappers.IProductPhotoMapper productPhotoMapper;

        public ProductPhotoService(Lazy<ProductPhotoDataAdapter> productPhotoDataAdapter, 
            Lazy<IsExistDataAdapter> isExistDataAdapter,Interfaces.Mappers.IProductPhotoMapper productPhotoMapper)
        {
            this.productPhotoDataAdapter = productPhotoDataAdapter;
            this.isExistDataAdapter = isExistDataAdapter;
            this.productPhotoMapper = productPhotoMapper;
        }

        public async Task<ProductPhoto> GetPhoto(int photoId, Interface.Enums.enumPhotoQuality photoQuality)
        {
            ProductPhotoModel model = productPhotoDataAdapter.Value.GetPhoto(photoId);

            if (model is null)
            {
                throw new ProductPhotoNotFoundException(photoId);
            }

            ProductPhoto photo = productPhotoMapper.Map(model);
            photo.PhotoQuality = photoQuality;
            
            // Path.GetExtension keeps the leading dot, so a name such as "shirt.png" gives ".png".
            // The medium and low paths pick their output format from it.
            string extension = Path.GetExtension(model.Name);

			// Only the three listed qualities set ContentFile_Base64 here; any other value returns
			// the photo with whatever the mapper put in that property. Each encoding runs inside
			// Task.Run, so the byte work stays off the caller's thread.
			switch (photoQuality)
			{
				case Interface.Enums.enumPhotoQuality.WysokiejRozdzielczosci:
					photo.ContentFile_Base64 = await Task.Run(() => ToOriginalPhoto(model.Content));
					break;

				case Interface.Enums.enumPhotoQuality.SrednieJakosci:
					photo.ContentFile_Base64 = await Task.Run(() => ToMediumPhoto(model.Content, extension));
					break;

				case Interface.Enums.enumPhotoQuality.NiskiejJakosci:
					photo.ContentFile_Base64 = await Task.Run(() => ToLowPhoto(model.Content, extension));
					break;
			}

			return photo;
		}

		public List<ProductPhotoListElement> GetPhotos(int productId)
		{
			// IsProductExist returns a number, not a flag. A positive result is used as the
			// product id for the list lookup, and zero or below ends in ProductNotFoundException.
			int result = isExistDataAdapter.Value.IsProductExist(productId);

			if (result > 0)
            {
				return GetPhotoList(result);
			}

			throw new ProductNotFoundException(productId);
		}

		public List<ProductPhotoListElement> GetPhotos(string productCode)
		{
			// The photo list is fetched by the positive number returned here, not by the code
			// itself.
			int result = isExistDataAdapter.Value.IsProductExist(productCode);

			if (result > 0)
			{
				return GetPhotoList(result);
			}

			throw new ProductNotFoundException(productCode);
		}

        private List<ProductPhotoListElement> GetPhotoList(int productId)
        {
			var records = productPhotoDataAdapter.Value.GetList(productId);

			return productPhotoMapper.Map(records);
		}

		/// <summary>
		/// High resolution returns the stored bytes unchanged, only Base64-encoded.
		/// </summary>
		private string ToOriginalPhoto(byte[] content) =>
			Convert.ToBase64String(content);

		private string ToMediumPhoto(byte[] content, string fileExtension)
		{
			// Medium and low differ only in which Image method re-encodes the bytes; both take
			// their output format from the file extension.
			SkiaSharp.SKEncodedImageFormat format = Image.GetFormatFromExtension(fileExtension);
			return Convert.ToBase64String(Image.MediumQuality(content, format));
		}

		private string ToLowPhoto(byte[] content, string fileExtension)
		{
			SkiaSharp.SKEncodedImageFormat format = Image.GetFormatFromExtension(fileExtension);
			return Convert.ToBase64String(Image.LowQuality(content, format));
		}
    }
}
