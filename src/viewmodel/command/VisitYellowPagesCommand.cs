/*
 * Opens the selected yellow page's url in the browser. It is enabled only when a page is selected
 * and this command instance has not opened that page before.
 */
using System.Collections.Generic;
using System.Diagnostics;
using pecastarter.model;

namespace pecastarter.viewmodel.command
{
    class VisitYellowPagesCommand : ChannelManageCommandFrame
    {
        /// <summary>
        /// この実行中に開いたYP
        /// </summary>
        private HashSet<YellowPages> visited = new HashSet<YellowPages>();

        public VisitYellowPagesCommand(BroadcastViewModel viewModel, model.PeercastModel peercastModel, model.LogModel logModel) : base(viewModel, peercastModel, logModel)
        {
        }

        public override bool CanExecute(object parameter)
        {
            // YellowPages does not override Equals, so visited compares by reference, and each
            // loaded object can be opened once per run.
            return viewModel.yellowPage != null && !visited.Contains(viewModel.yellowPage);
        }

        /// <summary>
        /// 選んだYPのページをブラウザで開く
        /// </summary>
        public override void Execute(object parameter)
        {
            Process.Start(viewModel.yellowPage.url);
            // The page is recorded only after Process.Start returns, so a start that throws leaves
            // it allowed to be opened again.
            visited.Add(viewModel.yellowPage);
        }
    }
}
