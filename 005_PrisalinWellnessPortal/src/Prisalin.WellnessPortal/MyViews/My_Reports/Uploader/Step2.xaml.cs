/*
 * Shows the uploader's second step, a Syncfusion list of gallery files whose selection drives the
 * shared, statically imported VMMultImagePickerStatic state. Selection events copy each row's
 * selected state onto its GalleryFile and then recompute the header text, visibility and count
 * flags. Deleting removes the selected files from the shared Media collection and recomputes the
 * same state. A long press records the held file and builds a small popup layout.
 */
using static LUMISOFT.MyWellnessPortal.MyWellness;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.PopupLayout;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal.MyViews.My_Reports.Uploader
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Step2 : ContentView
    {

        /// <summary>
        /// The file from the most recent long press; null when the held row's data is not a
        /// GalleryFile.
        /// </summary>
        private Prisalin.WellnessPortal.MyInterfaces.GalleryFile item;
        /// <summary>
        /// Replaced by a new instance on every long press.
        /// </summary>
        SfPopupLayout popupLayout;
        public Step2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Removes each selected file from the shared Media collection, then refreshes the list and
        /// header; with nothing selected it does nothing, and any exception is swallowed.
        /// </summary>
        private async void OnTapDeleteFile(object sender, EventArgs args)
        {
            try
            {
                if (listView.SelectedItems.Count > 0)
                {
                    // Loops over a snapshot so the live selection collection is not enumerated
                    // while Media shrinks.
                    foreach (var currentItem in listView.SelectedItems.ToList())
                    {
                        var curr = (Prisalin.WellnessPortal.MyInterfaces.GalleryFile)currentItem;

                        VMMultImagePickerStatic.Media.Remove(curr);
                    }
                    listView.RefreshView();
                    RefreshSelection();
                }
            }
            catch (Exception )
            {
            }
        }

        /// <summary>
        /// Mirrors the list's selection onto each GalleryFile's IsSelected, for items added to and
        /// removed from the selection.
        /// </summary>
        void SfListView_SelectionChanged(object sender, Syncfusion.ListView.XForms.ItemSelectionChangedEventArgs e)
        {
            for (int i = 0; i < e.AddedItems.Count; i++)
            {
                (e.AddedItems[i] as Prisalin.WellnessPortal.MyInterfaces.GalleryFile).IsSelected = true;

            }
            
            for (int i = 0; i < e.RemovedItems.Count; i++)
            {
                (e.RemovedItems[i] as Prisalin.WellnessPortal.MyInterfaces.GalleryFile).IsSelected = false;

            }

            RefreshSelection();


        }

        /// <summary>
        /// Two selected files give "2 Documents Selected" with IsVisible true; with none selected
        /// and one file in Media, it gives "1 Document" with IsVisible false.
        /// </summary>
        void RefreshSelection()
        {
      
            if (listView.SelectedItems.Count>0)
            {
                VMMultImagePickerStatic.TitleInfo = "";
                VMMultImagePickerStatic.HeaderInfo = listView.SelectedItems.Count == 1 ? listView.SelectedItems.Count.ToString() + " Document Selected" : listView.SelectedItems.Count.ToString() + " Documents Selected";
                VMMultImagePickerStatic.IsVisible = true;
            }
            else
            {
                VMMultImagePickerStatic.TitleInfo = "";
                VMMultImagePickerStatic.HeaderInfo = VMMultImagePickerStatic.Media.Count == 1 ? VMMultImagePickerStatic.Media.Count.ToString() + " Document" : VMMultImagePickerStatic.Media.Count.ToString() + " Documents";
                VMMultImagePickerStatic.IsVisible = false;
            }
            // True only when Media holds at least two files, whatever is selected.
            VMMultImagePickerStatic.MoreThanOne = VMMultImagePickerStatic.Media.Count > 1;


        }

        void ListView_ItemHolding(object sender, Syncfusion.ListView.XForms.ItemHoldingEventArgs e)
        {
            item = e.ItemData as Prisalin.WellnessPortal.MyInterfaces.GalleryFile;
            popupLayout = new SfPopupLayout();
            popupLayout.PopupView.HeightRequest = 100;
            popupLayout.PopupView.WidthRequest = 100;
            // The template builds a teal stack holding Delete and Sort buttons, each 50 high,
            // inside the 100 by 100 popup view.
            popupLayout.PopupView.ContentTemplate = new DataTemplate(() =>
            {
                StackLayout parentStackLayout = new StackLayout();
                parentStackLayout.BackgroundColor = Color.Teal;

                Button button = new Button { Text = "Delete" };
                button.HeightRequest = 50;
                button.BackgroundColor = Color.Teal;
                button.TextColor = Color.White;

                Button button1 = new Button { Text = "Sort" };
                button1.HeightRequest = 50;
                button1.BackgroundColor = Color.Teal;
                button1.TextColor = Color.White;


                parentStackLayout.Children.Add(button);
                parentStackLayout.Children.Add(button1);

                return parentStackLayout;

            });

        }


    }
}
