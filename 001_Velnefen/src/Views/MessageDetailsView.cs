using Xamarin.Forms;
using Velnefen.Models;

namespace Velnefen.Views
{
    public partial class MessageDetailsView : ContentPage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Velnefen.Views.MessageDetailsView"/> class.
        /// </summary>
        public MessageDetailsView(MessageModel model)
        {
            InitializeComponent();

            this.BindingContext = model;
        }
    }
}
