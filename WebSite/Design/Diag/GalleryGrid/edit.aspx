<%@ Page Language="C#" Inherits="Design_Diag_GalleryGrid_edit" %>
