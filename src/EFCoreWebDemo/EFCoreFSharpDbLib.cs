using Microsoft.EntityFrameworkCore;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;

namespace EFCoreWebDemo
{
    /// <summary>
    /// Class representing an individual book returned by the EF query
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public class Book
    {
        internal int bookId;
        internal string title;
        internal int authorId;

        /// <summary>
        /// Internal primary key assigned by the data context
        /// </summary>
        public int BookId
        {
            get
            {
                return this.bookId;
            }
            set
            {
                this.bookId = value;
            }
        }

        /// <summary>
        /// Title of the book. Required
        /// </summary>
        public string Title
        {
            get
            {
                return this.title;
            }
            set
            {
                this.title = value;
            }
        }

        /// <summary>
        /// Foreign key internal ID of the Author object based on the relationship maintained by the data context
        /// </summary>
        public int AuthorId
        {
            get
            {
                return this.authorId;
            }
            set
            {
                this.authorId = value;
            }
        }

        /// <summary>
        /// The public field and the Author property share one slot, so setting either changes what
        /// the other returns.
        /// </summary>
        [DefaultValue]
        public Author author;

        /// <summary>
        /// Author object for the one Author record at the other end of the ForeignKey
        /// </summary>
        public Author Author
        {
            get
            {
                return this.author;
            }
            set
            {
                this.author = value;
            }
        }
    }

    /// <summary>
    /// Class representing a single author record returned by the EF query
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public class Author
    {
        internal int authorId;
        internal string firstName;
        internal string lastName;
        /// <summary>
        /// Left null on construction, so reading Books on a new Author gives null rather than an
        /// empty collection.
        /// </summary>
        internal ICollection<Book> books;

        /// <summary>
        /// Internal primary key assigned by the context
        /// </summary>
        public int AuthorId
        {
            get
            {
                return this.authorId;
            }
            set
            {
                this.authorId = value;
            }
        }

        /// <summary>
        /// First name of the author (required)
        /// </summary>
        public string FirstName
        {
            get
            {
                return this.firstName;
            }
            set
            {
                this.firstName = value;
            }
        }

        /// <summary>
        /// Last name of the author (required)
        /// </summary>
        public string LastName
        {
            get
            {
                return this.lastName;
            }
            set
            {
                this.lastName = value;
            }
        }

        /// <summary>
        /// Collection of books by the author
        /// </summary>
        public ICollection<Book> Books
        {
            get
            {
                return this.books;
            }
            set
            {
                this.books = value;
            }
        }
    }

    /// <summary>
    /// The Entity Framework data context object used for accessing the database
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public class EFCoreWebDemoContext : DbContext
    {
        /// <summary>
        /// These fields back the Books and Authors properties, which DbContext fills in when a
        /// context is created.
        /// </summary>
        [DefaultValue]
        public DbSet<Book> books;

        [DefaultValue]
        public DbSet<Author> authors;

        /// <summary>
        /// DbSet repesenting the Books table on the database
        /// </summary>
        public DbSet<Book> Books
        {
            get
            {
                return this.books;
            }
            set
            {
                this.books = value;
            }
        }

        /// <summary>
        /// DbSet repesenting the Authors table on the database
        /// </summary>
        public DbSet<Author> Authors
        {
            get
            {
                return this.authors;
            }
            set
            {
                this.authors = value;
            }
        }

        /// <summary>
        /// Overridable function to configure the data context to connect to an appropriate database
        /// </summary>
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // The connection string is fixed here, so every context, including the one opened per
            // author create, goes to the same LocalDB database whatever the configuration says.
            // MultipleActiveResultSets lets more than one query stay open on a connection. The
            // call changes optionsBuilder itself.
            SqlServerDbContextOptionsExtensions.UseSqlServer(optionsBuilder, "Data Source=(localdb)\\Test;Database=FSMVCDB;Trusted_Connection=True;MultipleActiveResultSets=true", null);
        }
    }
}
