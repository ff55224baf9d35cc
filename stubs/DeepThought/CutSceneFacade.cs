// Replacement for the studio framework DeepThought: the sequences that dispatched events run, with delayed actions.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DeepThought {
    public class CutSceneFacade : TreeItem {
        private class DelayedAction {
            public double dueTime;
            public string target;
            public TreeItem eventTreeItem;
        }

        private List<DelayedAction> delayedActions = new List<DelayedAction>();
        private double time;

        // "Target.event": runs the actions of that entry, e.g.
        // <action target="facades.screenFacade" event="showScreen" screen="MainMenu" delay="0.5"/>.
        internal static void dispatch(string eventPath) {
            Console.WriteLine("[Event] " + eventPath);
            CutSceneFacade cutSceneFacade = find();
            if (cutSceneFacade == null) {
                return;
            }
            TreeItem sequence = cutSceneFacade.getItem(eventPath);
            if (sequence == null) {
                return;
            }
            foreach (TreeItem action in new List<TreeItem>(sequence.items)) {
                cutSceneFacade.runAction(action);
            }
        }

        internal static CutSceneFacade find() {
            if (FacadeManager.Instance == null) {
                return null;
            }
            return FacadeManager.Instance.getItem("facades.cutSceneFacade") as CutSceneFacade;
        }

        private void runAction(TreeItem action) {
            TreeItem eventTreeItem = new TreeItem("event", null);
            float delay = 0f;
            string target = string.Empty;
            foreach (TreeItem attribute in action.items) {
                if (attribute.getId() == "target") {
                    target = attribute.Value.String;
                } else if (attribute.getId() == "delay") {
                    delay = attribute.Value.Float;
                } else {
                    eventTreeItem.addItem(new TreeItem(attribute.getId(), attribute.Value.String));
                }
            }
            if (delay > 0f) {
                DelayedAction delayed = new DelayedAction();
                delayed.dueTime = time + delay;
                delayed.target = target;
                delayed.eventTreeItem = eventTreeItem;
                delayedActions.Add(delayed);
            } else {
                send(target, eventTreeItem);
            }
        }

        // Called every frame by KickStart.
        internal void update(float deltaTime) {
            time += deltaTime;
            List<DelayedAction> due = new List<DelayedAction>();
            foreach (DelayedAction delayed in delayedActions) {
                if (delayed.dueTime <= time + 0.0001) {
                    due.Add(delayed);
                }
            }
            foreach (DelayedAction delayed in due) {
                delayedActions.Remove(delayed);
                send(delayed.target, delayed.eventTreeItem);
            }
        }

        // The target is a tree path, else the name of a registered game item.
        private static void send(string target, TreeItem eventTreeItem) {
            TreeItem targetItem = FacadeManager.Instance.getItem(target);
            if (targetItem == null && Facades<GameSceneFacade>.Instance != null) {
                targetItem = Facades<GameSceneFacade>.Instance.getGameItemReference(target);
            }
            if (targetItem == null) {
                Debug.LogWarning("Event target not found: " + target);
                return;
            }
            targetItem.receiveEvent(eventTreeItem);
        }
    }
}
