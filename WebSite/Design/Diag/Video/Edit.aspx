<%@ Page Language="C#" Inherits="Design_Diag_Video_Edit" MasterPageFile="~/Common/Master-Empty.master" Title="视频" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <div class="video_edit">视频</div>
</asp:Content>
