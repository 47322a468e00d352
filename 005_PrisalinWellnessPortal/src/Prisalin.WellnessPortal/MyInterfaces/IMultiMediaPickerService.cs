/*
 * Picks photos or videos, returning the chosen GalleryFile list from a task and also raising
 * OnMediaPicked for a single file and OnMediaPickedCompleted for a list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Prisalin.WellnessPortal.MyInterfaces
{
    public interface IMultiMediaPickerService
    {
        event EventHandler<GalleryFile> OnMediaPicked;
        event EventHandler<IList<GalleryFile>> OnMediaPickedCompleted;

        Task<IList<GalleryFile>> PickPhotosAsync();
        Task<IList<GalleryFile>> PickVideosAsync();
        void Clean();
    }

    public enum MediaFileType { Image, Video }
}
