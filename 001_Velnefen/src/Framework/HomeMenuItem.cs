/*
 * A menu entry whose Name, Title and Icon are plain properties, while Tag raises PropertyChanged
 * so a count shown beside the entry updates live.
 */
namespace Velnefen.Framework
{
    public class HomeMenuItem : ModelBase
    {
        public string Name { get; set; }
        public string Title { get; set; }
        public string Icon { get; set; }

        string _tag;
        public string Tag
        {
            get { return _tag; }
            set
            {
                // Assigning the same string again raises nothing.
                if (value == _tag)
                    return;
                _tag = value;
                OnPropertyChanged(nameof(Tag));
            }
        }
    }
}
