/*
 * A Button whose DoClick raises its Click handlers from code through OnClick.
 */
namespace MPT3Configurator {
    using System;
    using System.Windows.Forms;

    class MyButton : Button {
        public void DoClick() {
            base.OnClick(new EventArgs());
        }
    }
}
