using Dravirix.OpenGL.Windows.Forms.Entities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Dravirix.OpenGL.Windows.Forms
{
    /// <summary>
    /// Provides a simple extended version of the GLControl object.
    /// </summary>
    public class GLControlEx : GLControl
    {
        #region Events

        /// <summary>
        /// Occurs before the entities are drawn.
        /// </summary>
        public event EventHandler<EventArgs> BeforeDrawEntities;

        /// <summary>
        /// Occurs after all of the entities are drawn.
        /// </summary>
        public event EventHandler<EventArgs> AfterDrawEntities;

        #endregion

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the GLControlEx object.
        /// </summary>
        public GLControlEx()
        {
            // The collection holds the panel so that Add and Remove can keep the name dictionary
            // below in step with the list.
            myEntities = new EntityCollection(this);
            myEntityDictionary = new Dictionary<string, Entity>();
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Adds the specified entity to the entity dictionary so that it can be indexed by a named property accessor.
        /// </summary>
        /// <param name="item">The entity to add to the dictionary.</param>
        internal void EntityAdded(Entity item)
        {
            // Check if this is a folder.
            if (item is Folder)
            {
                // If this is a folder, we need to update the dictionary for the child items as well.
                foreach (Entity child in ((Folder)item).Entities)
                {
                    // Children go in first, so a duplicate name in a child throws before the
                    // folder's own name is added, leaving earlier children already registered.
                    EntityAdded(child);
                }
            }
            // Ensure the item has a name
            if (!string.IsNullOrEmpty(item.Name))
            {
                // Dictionary.Add throws on a duplicate name, so names must be unique across every
                // entity reachable from this panel, folder children included.
                myEntityDictionary.Add(item.Name, item);
            }
        }

        /// <summary>
        /// Removes the specified entity from the entity dictionary so that it doesn't exist as a named property anymore.
        /// </summary>
        /// <param name="item">The entity to remove from the dictionary.</param>
        internal void EntityRemoved(Entity item)
        {
            // Check if this is a folder.
            if (item is Folder)
            {
                // If this is a folder, we need to update the dictionary for the child items as well.
                foreach (Entity child in ((Folder)item).Entities)
                {
                    // Children are taken out of the lookup along with their folder, which keeps
                    // nested names from pointing at entities no longer attached.
                    EntityRemoved(child);
                }
            }
            // Ensure the item has a name
            if (!string.IsNullOrEmpty(item.Name))
            {
                // Removal is by name alone, so if another entity had taken the same name
                // afterwards, its entry would go too.
                myEntityDictionary.Remove(item.Name);
            }
        }

        /// <summary>
        /// Allows the entity to call upon the renaming of an entity so that it's dictionary entry gets updated.
        /// </summary>
        /// <param name="item">The entity item that is being renamed.</param>
        /// <param name="oldName">The old name that was / is being used by this property accessor.</param>
        /// <param name="newName">The new proposed name for the entity.</param>
        internal void EntityRenamed(Entity item, string oldName, string newName)
        {
            // An empty or null old name was never registered, so there is nothing to remove for
            // it.
            if (!string.IsNullOrEmpty(oldName))
            {
                myEntityDictionary.Remove(oldName);
            }
            if (!string.IsNullOrEmpty(newName))
            {
                // Throws if the new name is already used; the old entry has been removed by then,
                // so the entity drops out of the lookup until renamed again.
                myEntityDictionary.Add(newName, item);
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets an entity by name.
        /// </summary>
        /// <param name="name">The name of the entity to lookup.</param>
        /// <value>The entity object with the specified name.</value>
        public Entity this[string name]
        {
            get
            {
                // A name that is not found gives null rather than an exception; a null name throws
                // from ContainsKey.
                if (myEntityDictionary.ContainsKey(name))
                {
                    return myEntityDictionary[name];
                }
                return null;
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Raises the BeforeDrawEntities event.
        /// </summary>
        protected virtual void OnBeforeDrawEntities()
        {
            // Check if there are any subscribers to this event call.
            if (BeforeDrawEntities != null) { BeforeDrawEntities(this, EventArgs.Empty); }

        }

        /// <summary>
        /// Raises the AfterDrawEntities event.
        /// </summary>
        protected virtual void OnAfterDrawEntities()
        {
            // Check if there are any subscribers to this event call.
            if (AfterDrawEntities != null) { AfterDrawEntities(this, EventArgs.Empty); }

        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets a reference to the collection of entities to draw.
        /// </summary>
        /// <value>The collection of entities attached to this GL control.</value>
        public EntityCollection Entities
        {
            get
            {
                return myEntities;
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Draws the entities
        /// </summary>
        protected override void OnDrawScene()
        {
            // Order matters: subscribers to BeforeDrawEntities run under the same state the
            // entities are drawn with, and AfterDrawEntities runs before the base scene drawing.
            OnBeforeDrawEntities();
            // Entities draw in list order, so the MoveToFront and MoveToBack ordering in the
            // collection sets draw order.
            foreach (Entity entity in myEntities)
            {
                entity.Draw();
            }
            OnAfterDrawEntities();
            base.OnDrawScene();
        }

        /// <summary>
        /// Cleans up the unmanaged resources used within this object.
        /// </summary>
        /// <param name="disposing">false if the garbage collector is calling this method.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                if (components != null) { components.Dispose(); }                
            }
            base.Dispose(disposing);
            
        }
        #endregion


        /// <summary>
        /// Required method to initialize the components loaded within the designer.
        /// </summary>
        private void InitializeComponent()
        {

            this.SuspendLayout();
            // 
            // OpenGLPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "OpenGLPanel";
            this.ResumeLayout(false);

        }

        #region Private Fields

        /// <summary>
        /// stores the entities to draw with this GL Control.
        /// </summary>
        private EntityCollection myEntities;

        /// <summary>
        /// Stores a reference to the entities in this collection.
        /// </summary>
        private Dictionary<string, Entity> myEntityDictionary;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #endregion

    }
}
