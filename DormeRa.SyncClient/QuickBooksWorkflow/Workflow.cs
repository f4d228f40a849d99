/*
 * Drives a chain of modal dialogs, each owned by the parent form, that links a chosen QuickBooks
 * file to one or more locations. Start first maps the locations from WeltebexLoginControl into
 * _locations, then asks for the file. It uses the file's FileId and _locations to detect whether
 * the file is already linked per class or as a single location. Depending on that and on the
 * by-class choice, it either runs the tier and ByClassForm dialogs, optionally followed by a sync,
 * or calls LinkSingleLocation, which links with the stored credentials. Declining the file,
 * by-class, overwrite or location dialogs ends the workflow without linking.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Windows.Forms;
using AutoMapper;
using JetBrains.Annotations;
using DormeRa.SyncClient.ExternalConnections;
using DormeRa.SyncClient.Linking;
using DormeRa.SyncClient.QuickBooks;
using DormeRa.SyncClient.Syncing;
using DormeRa.SyncService.Shared.GenericQueries;
using DormeRa.SyncService.Shared.Utility;

namespace DormeRa.SyncClient.QuickBooksWorkflow
{
    /// <summary>
    /// Holds the dialog owner and credentials for one linking run. Start fills _byClass and
    /// _locations, and the private checks read them, so those checks assume Start has already
    /// mapped the locations.
    /// </summary>
    public class Workflow
    {
        private readonly Form _parentForm;
        private readonly string _weltebexUsername;
        /// <summary>
        /// Passed unchanged to FileLinker, and only in LinkSingleLocation.
        /// </summary>
        private readonly SecureString _weltebexPassword;

        /// <summary>
        /// Set from ByClassPrompt only when the tier form reports classes. Otherwise it keeps its
        /// current value, which is false on a fresh instance and routes Start to the
        /// single-location branch.
        /// </summary>
        private bool _byClass;
        /// <summary>
        /// Rebuilt at the start of each Start call. The three Check methods scan it for entries
        /// whose FileGuid matches the chosen file.
        /// </summary>
        private IList<LocationForClass> _locations;

        public Workflow([NotNull] Form parentForm, string weltebexUsername, SecureString weltebexPassword)
        {
            // Only the parent form is validated; the username and password are stored as given.
            if (parentForm == null)
                throw new ArgumentNullException("parentForm");

            _parentForm = parentForm;
            _weltebexUsername = weltebexUsername;
            _weltebexPassword = weltebexPassword;
        }

        public void Start()
        {
            // Mapped before any dialog opens so the conflict checks below see the current location
            // list. AutoMapper needs a configured map from the source type to LocationForClass for
            // this to succeed.
            _locations = Mapper.Map<IList<LocationForClass>>(WeltebexLoginControl.Locations);

            string qbwFile;
            FileId fileId;

            using (var qbFileSelect = new QuickBooksLink())
            {
                // Any result other than OK ends the workflow before anything is linked.
                if (qbFileSelect.ShowDialog(_parentForm) != DialogResult.OK)
                {
                    return;
                }

                qbwFile = qbFileSelect.File;
                fileId = qbFileSelect.FileId;
            }

            // A null FileId skips the token warning. It also makes every Check method return
            // false, so such a file is treated as having no existing links.
            if (fileId != null)
            {
                using (var copiedTokenDialog = new CopiedTokenWarning())
                {
                    var copiedTokenResult = copiedTokenDialog.ShowDialog(_parentForm);

                    // Only Cancel stops here; Yes and any other result, such as No, continue to
                    // the tier step.
                    if (copiedTokenResult == DialogResult.Yes)
                    {
                        //continue workflow
                    }
                    else if (copiedTokenResult == DialogResult.Cancel)
                    {
                        return;
                    }
                }
            }

            using (var tierForm = new SelectTierForm())
            {
                // The by-class prompt is offered only when the file has classes.
                if (tierForm.HasClasses())
                {
                    using (var linkTypeForm = new ByClassPrompt())
                    {
                        if (linkTypeForm.ShowDialog(_parentForm) != DialogResult.OK)
                        {
                            return;
                        }

                        _byClass = linkTypeForm.ByClass;
                    }
                }

                if (_byClass)
                {
                    // Example: if _locations holds an entry with FileGuid G and a null
                    // ClassListId, and the file's Guid is G, this check is true. The user must
                    // then confirm overwriting that single-location link before classes are set
                    // up.
                    if (CheckIfClassConflictsWExistingSingle(fileId))
                    {
                        using (var overwriteDialog = new OverwriteSingleWClassWarning())
                        {
                            if (overwriteDialog.ShowDialog(_parentForm) == DialogResult.OK)
                            {
                                if (tierForm.ShouldShow)
                                {
                                    tierForm.ShowDialog(_parentForm);
                                }

                                // When ShouldShow is false the tier form isn't displayed, and this
                                // check relies on whatever DialogResult the form already holds.
                                if (tierForm.DialogResult == DialogResult.OK)
                                {
                                    using (var byClassForm = new ByClassForm(tierForm.GetTierItems(), tierForm.CurrentFileName, tierForm.CurrentFullFileName, fileId))
                                    {
                                        // Syncing starts only when the class links are confirmed
                                        // and the SyncAfterLink setting is on; every path in this
                                        // branch then returns.
                                        if (byClassForm.ShowDialog(_parentForm) == DialogResult.OK 
                                            && SyncClientSettings.Instance.SyncAfterLink)
                                        {
                                            FileSyncer.Start(true, new QbIConnection());
                                        }

                                        return;
                                    }
                                }
                            }

                            return;
                        }
                    }
                    else if (CheckIfClassesAreInUse(fileId))
                    {
                        // Reached when the file already has class links. OK redoes the tier
                        // selection, No reuses an existing class tier through
                        // SetTierToAnExistingClass, and any other result ends the workflow.
                        using (var overwriteClassResetDialog = new ClassTierReset())
                        {
                            var result = overwriteClassResetDialog.ShowDialog(_parentForm);
                            
                            if (result == DialogResult.OK)
                            {
                                if (tierForm.ShouldShow)
                                {
                                    tierForm.ShowDialog(_parentForm);
                                }

                                // Unlike the other branches, this proceeds on any result except
                                // Cancel, not only on OK.
                                if (tierForm.DialogResult == DialogResult.Cancel)
                                {
                                    return;
                                }

                                using (var byClassForm = new ByClassForm(tierForm.GetTierItems(), tierForm.CurrentFileName, tierForm.CurrentFullFileName, fileId))
                                {
                                    if (byClassForm.ShowDialog(_parentForm) == DialogResult.OK 
                                        && SyncClientSettings.Instance.SyncAfterLink)
                                    {
                                        FileSyncer.Start(true, new QbIConnection());
                                    }

                                    return;
                                }
                            }
                            else if (result == DialogResult.No)
                            {
                                // A false result ends the workflow without showing ByClassForm.
                                if (tierForm.SetTierToAnExistingClass(_locations))
                                {
                                    using (var byClassForm = new ByClassForm(tierForm.GetTierItems(), tierForm.CurrentFileName, tierForm.CurrentFullFileName, fileId))
                                    {
                                        if (byClassForm.ShowDialog(_parentForm) == DialogResult.OK 
                                            && SyncClientSettings.Instance.SyncAfterLink)
                                        {
                                            FileSyncer.Start(true, new QbIConnection());
                                        }

                                        return;
                                    }
                                }
                            }

                            return;
                        }
                    }
                    else if (!CheckIfClassesAreInUse(fileId) 
                        && !CheckIfClassConflictsWExistingSingle(fileId))
                    {
                        // Reached when the file has no existing links of either kind, or fileId is
                        // null. The tier and class forms then run without any overwrite warning.
                        if (tierForm.ShouldShow)
                        {
                            tierForm.ShowDialog(_parentForm);
                        }
                        if (tierForm.DialogResult == DialogResult.OK)
                        {
                            using (var byClassForm = new ByClassForm(tierForm.GetTierItems(), tierForm.CurrentFileName, tierForm.CurrentFullFileName, fileId))
                            {
                                if (byClassForm.ShowDialog(_parentForm) == DialogResult.OK 
                                    && SyncClientSettings.Instance.SyncAfterLink)
                                {
                                    FileSyncer.Start(true, new QbIConnection());
                                }

                                return;
                            }
                        }
                    }
                }
                else
                {
                    // Example: an entry with FileGuid G and a non-null ClassListId makes this true
                    // for a file with Guid G. Confirming the warning links with removeLinks true;
                    // otherwise nothing is linked.
                    if (CheckIfSingleConflictsWExistingClasses(fileId))
                    {
                        using (var overwriteClassWSingleWarning = new OverwriteClassWSingleWarning())
                        {
                            if (overwriteClassWSingleWarning.ShowDialog(_parentForm) == DialogResult.OK)
                            {
                                LinkSingleLocation(qbwFile, true);
                            }

                            return;
                        }
                    }
                    else
                    {
                        // With no class links for this file, the location dialog opens through its
                        // parameterless constructor.
                        LinkSingleLocation(qbwFile, false);
                    }
                }
            }
        }

        /// <summary>
        /// Asks for a target location and links qbwFile to it with the stored credentials.
        /// removeLinks only picks which LocationSelectForm constructor runs; the file path is
        /// passed to it when true.
        /// </summary>
        private void LinkSingleLocation(string qbwFile, bool removeLinks)
        {
            int locationId;

            if (removeLinks)
            {
                using (var locationSelectForm = new LocationSelectForm(qbwFile))
                {
                    if (locationSelectForm.ShowDialog(_parentForm) != DialogResult.OK)
                    {
                        return;
                    }

                    locationId = locationSelectForm.LocationId;
                }
            }
            else
            {
                using (var locationSelectForm = new LocationSelectForm())
                {
                    if (locationSelectForm.ShowDialog(_parentForm) != DialogResult.OK)
                    {
                        return;
                    }

                    locationId = locationSelectForm.LocationId;
                }
            }

            // Reached only after the location dialog returned OK, so locationId is always assigned
            // here.
            FileLinker.LinkQuickbooksFileTo(locationId, qbwFile, _weltebexUsername, _weltebexPassword);
        }

        /// <summary>
        /// Returns true when any location has the file's Guid and a class list id. The first test
        /// is covered by the second, so ContainerFileId has no effect on the result.
        /// </summary>
        private bool CheckIfSingleConflictsWExistingClasses(FileId fileId)
        {
            if (fileId == null)
                return false;

            foreach (var location in _locations)
            {
                if (location.ContainerFileId.HasValue && location.FileGuid == fileId.Guid && location.ClassListId != null)
                {
                    return true;
                }

                if (location.FileGuid == fileId.Guid
                    && location.ClassListId != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True when a location with this file's Guid has no ClassListId, meaning it is linked as a
        /// single location. Both branches test the same condition, so ContainerFileId doesn't
        /// change the outcome.
        /// </summary>
        private bool CheckIfClassConflictsWExistingSingle(FileId fileId)
        {
            if (fileId == null)
                return false;

            foreach (var location in _locations)
            {
                if (location.ContainerFileId.HasValue)
                {
                    if (location.FileGuid == fileId.Guid
                    && location.ClassListId == null)
                    {
                        return true;
                    }
                }
                else if (location.FileGuid == fileId.Guid
                    && location.ClassListId == null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True when any location with this file's Guid carries a ClassListId. It gives the same
        /// result as CheckIfSingleConflictsWExistingClasses for the same inputs, and false for a
        /// null fileId or an empty list.
        /// </summary>
        private bool CheckIfClassesAreInUse(FileId fileId)
        {
            if (fileId == null)
                return false;

            foreach (var location in _locations)
            {
                if (location.ContainerFileId.HasValue)
                {
                    if (location.FileGuid == fileId.Guid
                    && location.ClassListId != null)
                    {
                        return true;
                    }
                }
                else if (location.FileGuid == fileId.Guid
                    && location.ClassListId != null)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
