// Stand-in of Acr.UserDialogs.ConfirmConfig: the texts of a confirm dialog.
namespace Acr.UserDialogs
{
    public class ConfirmConfig
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string OkText { get; set; } = "Ok";
        public string CancelText { get; set; } = "Cancel";
    }
}
