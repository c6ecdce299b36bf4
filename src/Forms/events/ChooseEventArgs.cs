/*
 * Carries one chosen model of any type as event data; the value is set once in the constructor and
 * then only read.
 */
using System;
using System.Windows.Forms;
using JalvaTor.Carnet.models;

namespace JalvaTor.Carnet.Forms.events {
    public class ChooseEventArgs<MODEL> : EventArgs {
        private MODEL choosenModel;
        
        public MODEL ChoosenModel {
            get { return choosenModel; }
        }

        public ChooseEventArgs(MODEL model) {
            choosenModel = model;            
        }        
    }
}
